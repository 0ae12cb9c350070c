/*
 * A Hausbank download option pairs a display name with a HausbankDownloadFileType. Both values are
 * set once in the constructor, and the private setters use the Set overload that takes only the
 * field reference.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.UI.Banking.Model
{
    public class HausbankDownloadType : BindableBase
    {
        private string name;
        private HausbankDownloadFileType downloadFileType;

        public HausbankDownloadType(string name, HausbankDownloadFileType downloadFileType)
        {
            Name = name;
            DownloadFileType = downloadFileType;
        }

        public string Name
        {
            get => name;
            private set => Set(ref name, value);
        }

        public HausbankDownloadFileType DownloadFileType
        {
            get => downloadFileType;
            private set => Set(ref downloadFileType, value);
        }
    }
}
