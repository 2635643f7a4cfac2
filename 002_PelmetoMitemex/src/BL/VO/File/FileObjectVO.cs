/*
 * Describes a file to fetch by base URL, name and path, with a target folder and slots for the
 * download outcome. The properties are plain setters, and the constructors differ only in which of
 * them they fill.
 */
namespace Pelmeto.Mitemex.BL.VO.File
{
    public class FileObjectVO
    {
        public string BaseUrl
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }

        public string Folder
        {
            get;
            set;
        }

        public bool DownloadSucces { get; set; }

        public string FailureReason { get; set; }

        public string FilePath { get; set; }

        public FileObjectVO()
        {
            Folder = "";
        }

        /// <summary>
        /// Unlike the other three constructors, this one stores folder exactly as given, so Folder
        /// can be null here.
        /// </summary>
        public FileObjectVO(string baseUrl, string name, string path, string folder)
        {
            Name = name;
            BaseUrl = baseUrl;
            Path = path;
            Folder = folder;
        }

        public FileObjectVO(string baseUrl, string name)
        {
            Name = name;
            BaseUrl = baseUrl;
            Folder = "";
        }

        public FileObjectVO(string name)
        {
            Name = name;
            Folder = "";
        }
    }
}
