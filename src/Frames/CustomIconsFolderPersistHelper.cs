/*
 * Reads and writes custom icon folders and the selected category alias for each icon kind through
 * Settings.Default, and creates an empty list the first time either list is read. Adding or
 * removing a folder changes the stored list, puts a new copy of it in the setting, saves, and
 * notifies the owning service with that folder. Changing a folder's visibility updates the folder
 * in place and saves, but sends no notification.
 */
using SvgIconBuilder.Properties;
using System.Collections.Generic;
using System.Linq;

namespace SvgIconBuilder.Frames
{
    public class CustomIconsFolderPersistHelper
    {
        /// <summary>
        /// Receives the change notifications from AddFolder and RemoveFolder.
        /// </summary>
        CustomIconsLoadingService owner;
        public CustomIconsFolderPersistHelper(CustomIconsLoadingService owner)
        {
            this.owner = owner;
        }
        public void AddFolder(CustomIconsFolderLoadInfo folderLoadInfo)
        {
            CustomIconsFolder folder = folderLoadInfo.FolderInfo;
            var list = GetFolderList();
            list.Add(folder);
            UpdateFolderList(true);
            owner.NotifyChanges(new CustomIconsFolderLoadInfo[] { folderLoadInfo });
        }
        public void RemoveFolder(CustomIconsFolderLoadInfo folderLoadInfo)
        {
            CustomIconsFolder folder = folderLoadInfo.FolderInfo;
            var list = GetFolderList();
            list.Remove(folder);
            UpdateFolderList(true);
            owner.NotifyChanges(new CustomIconsFolderLoadInfo[] { folderLoadInfo });
        }
        public void ChangeFolderVisibility(CustomIconsFolderLoadInfo folderLoadInfo, bool value)
        {
            CustomIconsFolder folder = folderLoadInfo.FolderInfo;
            // When value is true, every copy of the folder's own Path is removed from
            // DisabledPaths, and Except also drops duplicate entries. When value is false, the
            // path is appended.
            folder.DisabledPaths = (value
                ? folder.DisabledPaths.Except(new string[] { folder.Path })
                : folder.DisabledPaths.Concat(new string[] { folder.Path })
                ).ToArray();
            folder.Enabled = value;
            UpdateFolderList(true);
        }
        public CustomIconsFolder[] GetFolders(SvgIconKind iconKind)
        {
            var list = GetFolderList();
            // Returns a new array, so resizing it does not affect the stored list. The folder
            // objects themselves are shared with the list.
            return list.Where(f => f.IconsKind == iconKind).ToArray();
        }
        public CustomIconsFolderList GetFolderList()
        {
            if (Settings.Default.CustomIconsFolderList == null)
                Settings.Default.CustomIconsFolderList = new CustomIconsFolderList();
            return Settings.Default.CustomIconsFolderList;
        }
        public string GetSelectedCategoryAlias(SvgIconKind iconKind)
        {
            // Returns null when no alias has been stored for this kind.
            return GetSelectedCategoryAliases().FirstOrDefault(x => x.IconKind == iconKind)?.Alias;
        }
        public SelectedCategoriesAliases GetSelectedCategoryAliases()
        {
            if (Settings.Default.SelectedCategoriesAliases == null)
                Settings.Default.SelectedCategoriesAliases = new SelectedCategoriesAliases();
            return Settings.Default.SelectedCategoriesAliases;
        }
        public void SetSelectedCategoryAlias(SvgIconKind iconKind, string aliasWithPrefix)
        {
            var list = GetSelectedCategoryAliases();
            // Removing any existing entry before adding keeps at most one alias per kind. The
            // replacement goes to the end of the list.
            var item = list.FirstOrDefault(x => x.IconKind == iconKind);
            if (item != null)
                list.Remove(item);
            list.Add(new SelectedCategoryAlias() { IconKind = iconKind, Alias = aliasWithPrefix });
            Settings.Default.SelectedCategoriesAliases = list;
            Save();
        }
        public void UpdateFolderList(bool withSaving = false)
        {
            // Puts a new list holding the same folders into the setting. The stored list must not
            // be null here, because the List copy constructor throws on null. AddFolder and
            // RemoveFolder make sure of this by calling GetFolderList first.
            Settings.Default.CustomIconsFolderList = new CustomIconsFolderList(Settings.Default.CustomIconsFolderList);
            if (withSaving)
                Save();
        }
        public void Save()
        {
            // Writes all settings to disk, not only the folder and alias lists.
            Settings.Default.Save();
        }
    }

}
