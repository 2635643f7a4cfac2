using System.Linq;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Login;
using Xunit;

namespace Mitemex.Tests
{
    /// <summary>
    /// Tests in one xunit collection never run in parallel, so these tests never touch
    /// AppController.Instance at the same time as RulesTests.
    /// </summary>
    [Collection("app")]
    public class LoginTests
    {
        [Fact]
        public void FirstRunCardsGoFromCountryToTheaterToTheSkippableLoginCard()
        {
            var controller = new LoginController();
            controller.StartLogin();
            var country = (DefaultLoginStepVO)controller.CurrentStep;
            Assert.Equal(LoginCardEnum.SELECT_COUNTRY, country.CardType);

            controller.UpdateCurrentStep(DropdownTypeEnum.COUNTRY, 0);
            // Option 0 alone does not let the first-run cards continue.
            Assert.False(controller.CanContinue);
            // The country is looked up by its Id, so reordering the options does not break the
            // test.
            int belgiumDutch = country.Option.Options.ToList().FindIndex(o => o.Id == "1-nl");
            controller.UpdateCurrentStep(DropdownTypeEnum.COUNTRY, belgiumDutch);
            Assert.True(controller.CanContinue);
            Assert.Equal(CountryEnum.BELGIUM, AppController.Instance.Country);
            Assert.Equal(LanguageEnum.DUTCH, AppController.Instance.Language);

            controller.GoToNextStep();
            var theater = (DefaultLoginStepVO)controller.CurrentStep;
            Assert.Equal(LoginCardEnum.SELECT_THEATER, theater.CardType);
            // Options with an empty Id are skipped, because they are not theaters.
            var firstTheater = theater.Option.Options.First(o => !string.IsNullOrEmpty(o.Id));
            controller.UpdateCurrentStep(DropdownTypeEnum.THEATER, theater.Option.Options.IndexOf(firstTheater));
            Assert.Equal(firstTheater.Id, AppController.Instance.GetSystemValue("FavoriteTheater"));

            controller.GoToNextStep();
            Assert.Equal(LoginCardEnum.LOGIN, ((BaseLoginStepVO)controller.CurrentStep).CardType);
            Assert.True(controller.CanSkipStep);
            controller.GoToPreviousStep();
            // Going back returns the same step object, not a new one.
            Assert.Same(theater, controller.CurrentStep);
            // Only the login card can be skipped.
            Assert.False(controller.CanSkipStep);
        }
    }
}
