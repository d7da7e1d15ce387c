/*
 * Describes one icon folder that the user adds, stored in application settings as XML, and a typed
 * list of these folders for the settings. The folder's display alias is taken from its path unless
 * one has been set. Enabled and DisabledPaths record whether the folder is shown.
 */
using SvgIconBuilder.Properties;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace SvgIconBuilder.Frames
{
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class CustomIconsFolder
    {
        string aliasCore;
        public CustomIconsFolder()
        {
            Enabled = true;
            // Starts empty rather than null, because the persist helper runs Except and Concat on
            // this array when visibility changes.
            DisabledPaths = new string[0];
        }
        public string Alias {
            get {
                // The alias is worked out lazily and then cached. For example, Path
                // "C:\Icons\Flags" gives "Flags", and a later change to Path does not change it. A
                // null Path gives a null result, so the alias is worked out again on the next
                // read.
                if (aliasCore == null)
                    aliasCore = System.IO.Path.GetFileName(this.Path);
                return aliasCore;
            }
            set
            {
                if (aliasCore == value)
                    return;
                aliasCore = value;
            }
        }
        public SvgIconKind IconsKind { get; set; }
        public string Path { get; set; }
        public bool Enabled { get; set; }
        public string[] DisabledPaths { get; set; }
    }
    public class CustomIconsFolderList : List<CustomIconsFolder>
    {
        public CustomIconsFolderList() : base()
        {
        }
        public CustomIconsFolderList(int capacity) : base(capacity)
        {
        }
        public CustomIconsFolderList(IEnumerable<CustomIconsFolder> collection) : base(collection)
        {
        }
    }
    

}
