namespace Pelmeto.Mitemex.Views.Tutorial
{
    /// <summary>
    /// The side a tutorial page's arrow points to. The values are the ints stored in
    /// tblTutorial.indicationDirection (TutorialVO.IndiciationDirection), where -1 means no arrow.
    /// </summary>
    public static class EDirection
    {
        public const int Left = 0;
        public const int Right = 1;
    }
}
