/*
 * Finds .svg files under configured folders, loads them as gallery items, can keep edited copies
 * in a cache subfolder beside the originals, and feeds the items into gallery groups.
 * CustomIconsFolderLoadInfo holds the state of one folder. That state is the discovered paths and
 * the paths still to load, both computed lazily, plus the loaded entries, each wrapped in a
 * LoadedCustomIconPath that prefers a cached copy over the original. CustomIconsLoadingService
 * keeps every folder's load info, runs their Load iterators, groups the items by alias and adds
 * them to a group. A nesting counter raises LoadStarted and LoadEnded only at the outermost begin
 * and end, and holds back Changed notifications until then. After folder or settings changes,
 * SetDirty must run so the path lists are rebuilt from disk.
 */
using SvgIconBuilder.Components;
using SvgIconBuilder.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using System.Drawing;
using System.Threading.Tasks;

namespace SvgIconBuilder.Frames {

    /// <summary>
    /// Per-folder loading state; Dispose disposes every loaded gallery item and detaches the
    /// folder, so the object cannot be loaded again afterwards.
    /// </summary>
    public class CustomIconsFolderLoadInfo : IDisposable {

        /// <summary>
        /// Each value keys its own error list in OperationErrors; every operation clears only its
        /// own errors when it starts.
        /// </summary>
        public enum Operation { Discover, Load, SaveInCache, ResetCache }
        /// <summary>
        /// The folder stores its alias without this prefix; Alias always adds it back, so the
        /// gallery category reads "custom:" plus the stored alias.
        /// </summary>
        public const string AliasPrefix = "custom:";
        /// <summary>
        /// Null means the list must be recomputed; SetDirty nulls it together with allPathsCore.
        /// </summary>
        List<string> pathsToLoadCore;
        List<LoadedCustomIconPath> loadedPathsCore;
        List<string> allPathsCore;
        /// <summary>
        /// Strips the prefix only where the whole prefix starts the value, for example
        /// "custom:Arrows" gives "Arrows", while "Arrows" and "cust" come back unchanged.
        /// </summary>
        public static string RemoveAliasPrefix(string value) {
            return value.StartsWith(AliasPrefix, StringComparison.Ordinal) ? value.Substring(AliasPrefix.Length) : value;
        }

        public CustomIconsFolderLoadInfo(CustomIconsFolder folderInfo) {
            FolderInfo = folderInfo;
            Errors = new OperationErrors();
        }

        public void Dispose() {
            Reset();
            FolderInfo = null;
        }

        public CustomIconsFolder FolderInfo { get; private set; }
        public bool Enabled { get { return UseForcedLoad || FolderInfo.Enabled; } }
        public bool UseForcedLoad { get; set; }
        public string[] DisabledPaths {
            get {
                // With a forced load the folder's own root is dropped from the disabled list, so a
                // disabled folder still loads while its disabled subpaths stay excluded, e.g.
                // disabled {"C:\\Icons", "C:\\Icons\\Old"} with Path "C:\\Icons" gives
                // {"C:\\Icons\\Old"}.
                return (UseForcedLoad ?
                    FolderInfo.DisabledPaths.Except(new string[] { FolderInfo.Path }) : FolderInfo.DisabledPaths).ToArray();
            }
        }
        /// <summary>
        /// Computed on first read and kept until SetDirty, so the exclusion of loaded paths
        /// reflects LoadedPaths as it was at that moment.
        /// </summary>
        public List<string> PathsToLoad {
            get {
                if(pathsToLoadCore == null) {
                    pathsToLoadCore = GetPathsToLoad();
                }
                return pathsToLoadCore;
            }
        }
        public List<LoadedCustomIconPath> LoadedPaths {
            get {
                if(loadedPathsCore == null) {
                    loadedPathsCore = new List<LoadedCustomIconPath>();
                }
                return loadedPathsCore;
            }
        }
        public List<string> AllPaths {
            get {
                if(allPathsCore == null) {
                    allPathsCore = GetPaths();
                }
                return allPathsCore;
            }
        }

        public OperationErrors Errors { get; private set; }

        /// <summary>
        /// Drops both cached path lists and every recorded error but keeps loaded entries, so the
        /// next read of PathsToLoad rediscovers the disk and skips what is already loaded.
        /// </summary>
        public void SetDirty() {
            this.pathsToLoadCore = null;
            this.allPathsCore = null;
            this.Errors.Reset();
        }
        /// <summary>
        /// Unlike SetDirty, this also disposes the loaded entries and their gallery items, leaving
        /// the object ready for a full reload.
        /// </summary>
        public void Reset() {
            SetDirty();
            CleanUpLoadedPaths();
        }
        void CleanUpLoadedPaths() {
            // Walks backwards so removals do not shift the entries not yet visited; disposing an
            // entry disposes its IconItem.
            for(int i = LoadedPaths.Count - 1; i >= 0; i--) {
                var item = LoadedPaths[i];
                LoadedPaths.Remove(item);
                item.Dispose();
            }
        }

        public string Alias {
            get { return AliasPrefix + DisplayAlias; }
            set {
                // Comparing against the prefixed form and then stripping lets both "custom:Arrows"
                // and "Arrows" store "Arrows".
                if(Alias == value) return;
                DisplayAlias = RemoveAliasPrefix(value);
            }
        }
        public string DisplayAlias {
            get { return FolderInfo.Alias; }
            set {
                if(DisplayAlias == value) return;
                // Writes straight through to the folder object, so the new name lives on
                // FolderInfo and not in this class.
                FolderInfo.Alias = value;
            }
        }

        #region Load

        /// <summary>
        /// An iterator, so nothing runs until the result is enumerated, and the Load errors are
        /// cleared only then. Each readable file is added to LoadedPaths before it is yielded. A
        /// file that fails to parse is recorded as an error and skipped, so it stays out of
        /// LoadedPaths and appears again in a later PathsToLoad.
        /// </summary>
        public IEnumerable<SvgCustomIconGalleryItem> Load(Size targetSize, Func<SvgImage, SvgImage> postLoadFunc = null) {
            Errors.PrepareTo(Operation.Load);
            foreach(var x in PathsToLoad) {
                SvgImage image = null;
                var loadedPath = CreateLoadedCustomIconPath(x);
                try {
                    // ActualPath picks the cached copy when one exists, so edits saved in the
                    // cache are what gets loaded.
                    image = SvgImage.FromFile(loadedPath.ActualPath);
                }
                catch(Exception ex) {
                    Errors.Add(Operation.Load, ex.Message);
                }
                if(image != null) {
                    if(postLoadFunc != null) {
                        // The function may return a different image; that result becomes the
                        // item's image and is what later Save and SaveInCache calls write.
                        image = postLoadFunc(image);
                    }
                    loadedPath.IconItem = CreateIconItem(x, image, targetSize);
                    LoadedPaths.Add(loadedPath);
                    yield return loadedPath.IconItem;
                }
            }
        }

        LoadedCustomIconPath CreateLoadedCustomIconPath(string path) {
            return new LoadedCustomIconPath(this, path);
        }

        SvgCustomIconGalleryItem CreateIconItem(string path, SvgImage image, Size iconSize) {
            // The item name is the bare file name and its category is the prefixed alias, e.g.
            // "C:\\Icons\\arrow.svg" in folder "Arrows" gives item "arrow" in category
            // "custom:Arrows".
            var iconItem = SvgIconPackLoader.CreateIconItem<SvgCustomIconGalleryItem>(Path.GetFileNameWithoutExtension(path), Alias, image);
            iconItem.ImageOptions.SvgImageSize = iconSize;
            return iconItem;
        }

        /// <summary>
        /// Recursive walk sharing one list: only the outermost call, where paths is null, clears
        /// the Discover errors and creates the list, and it starts from FolderInfo.Path. Entries
        /// may be files or folders. A file is collected if it ends in ".svg", and then it returns
        /// because it is not a folder.
        /// </summary>
        List<string> GetPaths(string currentPath = null, List<string> paths = null) {
            if(paths == null) {
                Errors.PrepareTo(Operation.Discover);
                paths = new List<string>();
            }
            if(currentPath == null)
                currentPath = FolderInfo.Path;
            // EndsWith is case-sensitive here, so "Arrow.SVG" is not collected.
            if(currentPath.EndsWith(".svg") && File.Exists(currentPath)) {
                paths.Add(currentPath);
            }
            // Skipping folders named like the cache folder keeps cached copies from being
            // discovered as extra icons.
            if(!Directory.Exists(currentPath) || Path.GetFileName(currentPath) == LoadedCustomIconPath.CacheFolderName) return paths;
            string[] subDirs = new string[0];
            try {
                subDirs = Directory.GetFileSystemEntries(currentPath);
            }
            catch(Exception ex) {
                // An unreadable folder is recorded and treated as empty, so discovery of its
                // siblings still goes on.
                Errors.Add(Operation.Discover, ex.Message);
            }
            foreach(var subDir in subDirs) {
                GetPaths(subDir, paths);
            }
            return paths;
        }

        List<string> GetPathsToLoad() {
            // Excludes paths that start with any disabled path (a plain string prefix match) and
            // paths already loaded.
            return AllPaths.Where(x =>
                !DisabledPaths.Any(p => x.StartsWith(p)) &&
                !LoadedPaths.Any(p => p.Path == x)).ToList();
        }

        /// <summary>
        /// Writes each loaded image into its cache folder; failures are recorded per entry by
        /// LoadedCustomIconPath.SaveInCache.
        /// </summary>
        public void SaveItemsInCache() {
            Errors.PrepareTo(Operation.SaveInCache);
            foreach(LoadedCustomIconPath icon in LoadedPaths) {
                icon.SaveInCache();
            }
        }
        /// <summary>
        /// Deletes cached copies only; the loaded items stay in LoadedPaths.
        /// </summary>
        public void ResetCache() {
            Errors.PrepareTo(Operation.ResetCache);
            foreach(LoadedCustomIconPath icon in LoadedPaths) {
                icon.RemoveFromCache();
            }
        }

        /// <summary>
        /// A flat list of messages tagged by operation; the indexer returns an empty array when an
        /// operation has none.
        /// </summary>
        public class OperationErrors {
            List<OperationError> errorList;
            public OperationErrors() {
                errorList = new List<OperationError>();
            }
            public string[] this[Operation operation] { get { return GetErrors(operation); } }
            internal void PrepareTo(Operation type) {
                errorList.RemoveAll(e => e.Type == type);
            }
            internal void Add(Operation type, string text) {
                errorList.Add(new OperationError(type, text));
            }
            internal void Reset() {
                errorList.Clear();
            }
            string[] GetErrors(Operation type) {
                return errorList.Where(e => e.Type == type).Select(x => x.Text).ToArray();
            }
        }

        class OperationError {
            public OperationError(Operation type, string text) {
                Type = type;
                Text = text;
            }
            public Operation Type { get; private set; }
            public string Text { get; private set; }
        }
        #endregion
    }
    /// <summary>
    /// One loaded svg file. Its cache copy has the same file name in a ".iconbuilder" subfolder of
    /// the file's folder, e.g. "C:\\Icons\\a.svg" caches to "C:\\Icons\\.iconbuilder\\a.svg".
    /// </summary>
    public class LoadedCustomIconPath : IDisposable {
        public static string CacheFolderName = ".iconbuilder";
        string pathCore;
        /// <summary>
        /// Cached result of GetActualPath; cleared whenever Path changes or the cache file is
        /// written or removed.
        /// </summary>
        string actualPathCore;
        public LoadedCustomIconPath(CustomIconsFolderLoadInfo loadInfo, string loadedPath) {
            LoadInfo = loadInfo;
            this.Path = loadedPath;
        }
        public void Dispose() {
            IconItem?.Dispose();
        }
        public CustomIconsFolder CustomIconPath { get { return LoadInfo.FolderInfo; } }
        public CustomIconsFolderLoadInfo LoadInfo { get; private set; }
        public SvgCustomIconGalleryItem IconItem { get; set; }
        public string Path {
            get { return pathCore; }
            private set {
                pathCore = value;
                ResetActualPath();
            }
        }
        public string ActualPath {
            get {
                if(actualPathCore == null) {
                    actualPathCore = GetActualPath();
                }
                return actualPathCore;
            }
        }
        string CachedIconPath { get { return CacheDir != null ? System.IO.Path.Combine(CacheDir, System.IO.Path.GetFileName(pathCore)) : null; } }
        public string CacheDir { get { return pathCore != null ? System.IO.Path.Combine(System.IO.Path.GetDirectoryName(pathCore), CacheFolderName) : null; } }
        /// <summary>
        /// The image is read from the gallery item, so saves write the item's current image.
        /// </summary>
        SvgImage IconImage { get { return IconItem.ImageOptions.SvgImage; } }

        string GetActualPath() {
            // The original path is used when there is no path or no cached file on disk.
            if(CachedIconPath == null || !File.Exists(CachedIconPath)) return pathCore;
            return CachedIconPath;
        }
        void ResetActualPath() {
            this.actualPathCore = null;
        }

        /// <summary>
        /// Overwrites the original file with the item's current image.
        /// </summary>
        public void Save() {
            if(Path == null)
                return;
            IconImage?.Save(Path);
        }

        /// <summary>
        /// Creates the cache folder on demand and records failures under SaveInCache. ActualPath is
        /// reset in either case, so the next read picks the cached file if it was written.
        /// </summary>
        public void SaveInCache() {
            if(CacheDir == null) return;
            try {
                if(!Directory.Exists(CacheDir)) {
                    Directory.CreateDirectory(CacheDir);
                }
                IconImage?.Save(CachedIconPath);
            }
            catch(Exception ex) {
                LoadInfo.Errors.Add(CustomIconsFolderLoadInfo.Operation.SaveInCache, ex.Message);
            }
            ResetActualPath();
        }
        public void RemoveFromCache() {
            // Reset comes first so that ActualPath falls back to the original once the cached file
            // is gone.
            ResetActualPath();
            if(CachedIconPath == null || !File.Exists(CachedIconPath)) return;
            try {
                File.Delete(CachedIconPath);
                var files = Directory.GetFiles(CacheDir, "*.svg");
                // The cache folder is deleted, with any non-svg contents, once no .svg copies
                // remain in it.
                if(!files.Any()) {
                    Directory.Delete(CacheDir, true);
                }
            }
            catch(Exception ex) {
                LoadInfo.Errors.Add(CustomIconsFolderLoadInfo.Operation.ResetCache, ex.Message);
            }
        }
    }

    /// <summary>
    /// Service shared across icon kinds; Initialize must run before any load or notification, since
    /// those marshal events through Provider.Invoke.
    /// </summary>
    public class CustomIconsLoadingService : IService<Control> {
        CustomIconsFolderPersistHelper settingsHelper;
        List<CustomIconsFolderLoadInfo> customIconsFoldersLoadInfosCore;
        /// <summary>
        /// Nesting depth of BeginLoad/EndLoad; changesBatch collects notifications made while it is
        /// above zero.
        /// </summary>
        int loadInProcess;
        List<CustomIconsFolderLoadInfo> changesBatch = new List<CustomIconsFolderLoadInfo>();
        public event CustomIconsCollectionChangedEventHandler Changed;
        public event EventHandler<CustomIconsLoadEventArgs> LoadStarted;
        public event EventHandler<CustomIconsLoadEventArgs> LoadEnded;
        public void Initialize(Control provider) {
            this.Provider = provider;
            this.settingsHelper = CreateSettingsHelper();
        }
        public void Dispose() {
            Provider = null;
            CleanUp();
        }

        void CleanUp() {
            for(int i = CustomIconsFoldersLoadInfos.Count - 1; i >= 0; i--) {
                var item = CustomIconsFoldersLoadInfos[i];
                CustomIconsFoldersLoadInfos.Remove(item);
                item.Dispose();
            }
        }

        internal Control Provider { get; private set; }
        public bool LoadInProcess { get { return loadInProcess > 0; } }
        List<CustomIconsFolderLoadInfo> CustomIconsFoldersLoadInfos {
            get {
                if(customIconsFoldersLoadInfosCore == null) {
                    customIconsFoldersLoadInfosCore = new List<CustomIconsFolderLoadInfo>();
                }
                return customIconsFoldersLoadInfosCore;
            }
        }

        protected virtual CustomIconsFolderPersistHelper CreateSettingsHelper() {
            return new CustomIconsFolderPersistHelper(this);
        }

        public IList<CustomIconsFolderLoadInfo> GetCustomIconsFoldersLoadInfos(SvgIconKind iconKind) {
            return CustomIconsFoldersLoadInfos.Where(x => x.FolderInfo.IconsKind == iconKind).ToList();
        }

        /// <summary>
        /// During a load the infos are queued and flushed by the outermost EndLoad; otherwise
        /// Changed is raised on Provider's thread, and Invoke blocks the caller until the handlers
        /// return.
        /// </summary>
        public void NotifyChanges(params CustomIconsFolderLoadInfo[] loadInfos) {
            if(LoadInProcess) {
                changesBatch.AddRange(loadInfos);
                return;
            }
            Provider.Invoke(new Action(() => RaiseChanged(loadInfos)));
        }

        public Task AddIconFolders(IEnumerable<CustomIconsFolderLoadInfo> loadInfos, SvgIconKind iconKind) {
            var group = GetIconsGroup(iconKind);
            return AddFolderIconsTo(group, loadInfos);
        }

        /// <summary>
        /// Renames the folder and moves every loaded item into the new prefixed category inside one
        /// group update, then persists the folder list.
        /// </summary>
        public void AssociateFolderWithCategory(CustomIconsFolderLoadInfo loadInfo, string categoryName) {
            var group = GetIconsGroup(loadInfo.FolderInfo.IconsKind);
            group.BeginUpdate();
            loadInfo.DisplayAlias = categoryName;
            foreach(var iconInfo in loadInfo.LoadedPaths) {
                iconInfo.IconItem.Category = loadInfo.Alias;
            }
            group.EndUpdate();
            settingsHelper.UpdateFolderList(true);
        }
        /// <summary>
        /// Showing a folder rebuilds its path lists, so files added on disk since the last load are
        /// loaded too. Visibility is then applied to every loaded item, new ones included. Hiding
        /// keeps the items loaded but invisible.
        /// </summary>
        public void ChangeFolderVisibility(CustomIconsFolderLoadInfo loadInfo, bool value) {
            var group = GetIconsGroup(loadInfo.FolderInfo.IconsKind);
            group.BeginUpdate();
            settingsHelper.ChangeFolderVisibility(loadInfo, value);
            if(value) {
                loadInfo.SetDirty();
                if(loadInfo.PathsToLoad.Count > 0) {
                    LoadFolderIconsCore(group, new CustomIconsFolderLoadInfo[] { loadInfo });
                }
            }
            foreach(var iconInfo in loadInfo.LoadedPaths) {
                iconInfo.IconItem.Visible = value;
            }
            group.EndUpdate();
            settingsHelper.UpdateFolderList(true);
        }
        /// <summary>
        /// Items are taken out of the group before any disposal. With removeFromSettings the folder
        /// is dropped for good. Otherwise Reset only clears its state so the same object can be
        /// loaded again, as RefreshFolders does.
        /// </summary>
        public void RemoveFolder(CustomIconsFolderLoadInfo loadInfo, bool removeFromSettings = true) {
            var group = GetIconsGroup(loadInfo.FolderInfo.IconsKind);
            group.BeginUpdate();
            foreach(var iconInfo in loadInfo.LoadedPaths) {
                if(group.Items.Contains(iconInfo.IconItem)) {
                    group.Items.Remove(iconInfo.IconItem);
                }
            }
            CustomIconsFoldersLoadInfos.Remove(loadInfo);
            if(removeFromSettings) {
                settingsHelper.RemoveFolder(loadInfo);
                // This must come before Dispose, because Dispose empties LoadedPaths and no
                // entries would be left whose cache files could be deleted.
                loadInfo.ResetCache();
                loadInfo.Dispose();
            }
            else {
                loadInfo.Reset();
            }
            settingsHelper.UpdateFolderList(true);
            group.EndUpdate();
        }
        public void RemoveFolders(SvgIconKind iconKind, IList<CustomIconsFolderLoadInfo> folderLoadInfos, bool removeFromSettings = true) {
            var group = GetIconsGroup(iconKind);
            group.BeginUpdate();
            foreach(var loadInfo in folderLoadInfos) {
                RemoveFolder(loadInfo, removeFromSettings);
            }
            group.EndUpdate();
        }
        /// <summary>
        /// Removes the folders while keeping their settings, reloads them synchronously into the
        /// same group and then notifies; the nested BeginUpdate/EndUpdate pairs keep it all in one
        /// group update.
        /// </summary>
        public void RefreshFolders(SvgIconKind iconKind, IList<CustomIconsFolderLoadInfo> folderLoadInfos) {
            var group = GetIconsGroup(iconKind);
            group.BeginUpdate();
            RemoveFolders(iconKind, folderLoadInfos, false);
            LoadFolderIconsTo(group, folderLoadInfos);
            NotifyChanges(folderLoadInfos.ToArray());
            group.EndUpdate();
        }

        /// <summary>
        /// Runs on the thread pool. The outer BeginLoad keeps the counter above zero, so the inner
        /// load's EndLoad raises no LoadEnded. For example: counter 1, then 2 in the core, back to
        /// 1 at the core's end, 0 at the outer end, which flushes changes and raises LoadEnded
        /// once. The folders are added to settings only after their icons loaded.
        /// </summary>
        public Task AddFolderIconsTo(SvgIconGalleryItemGroup group, IEnumerable<CustomIconsFolderLoadInfo> loadInfos) {
            return Task.Run(() => {
                BeginLoad(group.IconsKind);
                LoadFolderIconsCore(group, loadInfos, true);
                foreach(var loadInfo in loadInfos) {
                    settingsHelper.AddFolder(loadInfo);
                }
                EndLoad(group.IconsKind);
            });
        }
        public void LoadFolderIconsTo(SvgIconGalleryItemGroup group, IEnumerable<CustomIconsFolderLoadInfo> iconLoadInfos = null, bool isAsyncLoad = false, Func<SvgImage, SvgImage> postIconImageLoadFunc = null
            , Size? preferredIconSize = null) {
            LoadFolderIconsCore(group, iconLoadInfos, isAsyncLoad, postIconImageLoadFunc, preferredIconSize);
        }

        public List<CustomIconsFolderLoadInfo> GetFoldersLoadInfosFromSettings(SvgIconKind iconKind) {
            var folders = settingsHelper.GetFolders(iconKind);
            return folders?.Select(x => new CustomIconsFolderLoadInfo(x)).ToList();
        }
        void LoadFolderIconsCore(SvgIconGalleryItemGroup group, IEnumerable<CustomIconsFolderLoadInfo> iconLoadInfos = null, bool isAsyncLoad = false
            , Func<SvgImage, SvgImage> postIconImageLoadFunc = null, Size? preferredIconSize = null) {
            // Every path out of this method must reach EndLoad, or LoadInProcess stays true and
            // later notifications are only queued.
            BeginLoad(group.IconsKind);
            if(iconLoadInfos == null) {
                iconLoadInfos = GetFoldersLoadInfosFromSettings(group.IconsKind);
            }
            // Settings can return no folder list; the load then ends here.
            if(iconLoadInfos == null) {
                EndLoad(group.IconsKind);
                return;
            }
            // Folders not yet tracked (by List.Contains) are registered so
            // GetCustomIconsFoldersLoadInfos and CleanUp see them.
            var newlyCachedLoadInfos = iconLoadInfos.Where(x => !CustomIconsFoldersLoadInfos.Contains(x)).ToList();
            if(newlyCachedLoadInfos.Any()) {
                CustomIconsFoldersLoadInfos.AddRange(newlyCachedLoadInfos);
            }
            // Without a preferred size, icons of kind Icon get 32x32 and all other kinds 16x16.
            var targetSize = preferredIconSize ??
                (group.IconsKind == SvgIconKind.Icon ? new Size(32, 32) : new Size(16, 16));
            // Still deferred: the files are read when the next dictionary is built, on the calling
            // thread, which is the pool thread for async loads. Folders sharing an alias merge
            // into one category.
            var iconsGroups = iconLoadInfos.Select(x => new { Category = x.Alias, Icons = x.Load(targetSize, postIconImageLoadFunc) }).GroupBy(x => x.Category);
            var galleryControl = group.Gallery.GalleryControl;
            var iconsByCategories = iconsGroups.ToDictionary(x => x.Key, x => x.SelectMany(i=> i.Icons).ToArray());
            // Runs on the gallery's thread when async. EndLoad runs here, after the items are
            // added. If an outer load is still open, the update is closed with CancelUpdate
            // instead of EndUpdate.
            Action addCommandToGallery = () =>
            {
                group.BeginUpdate();
                foreach(var category in iconsByCategories.Keys) {
                    var iconCategory = iconsByCategories[category];
                    if(iconCategory.Length > 0) {
                        group.Items.AddRange(iconCategory);
                    }
                }
                EndLoad(group.IconsKind);
                if(!LoadInProcess) {
                    group.EndUpdate();
                }
                else {
                    group.CancelUpdate();
                }
            };
            if(isAsyncLoad) {
                // Invoke blocks the loading thread until the items are in the group and EndLoad
                // has run.
                galleryControl.Invoke(addCommandToGallery);
            }
            else {
                addCommandToGallery();
            }
        }
        public void StoreSelectedCategory(SvgIconGalleryItemGroup group, string category) {
            settingsHelper.SetSelectedCategoryAlias(group.IconsKind, category);
        }
        public void StoreFolderInfos() {
            settingsHelper.UpdateFolderList(true);
        }
        public void RestoreSelectedCategory(SvgIconGalleryItemGroup group) {
            var category = settingsHelper.GetSelectedCategoryAlias(group.IconsKind);
            // A stored category is restored only if the group still has it, e.g. not after its
            // folder was removed.
            if(category != null && group.ContainsCategory(category)) {
                group.SelectedCategory = category;
            }
        }

        protected void BeginLoad(SvgIconKind iconKind) {
            // Only the 0 to 1 step raises LoadStarted; nested calls just count.
            if(loadInProcess++ != 0) {
                return;
            }
            Provider.Invoke(new Action(() => RaiseLoadStarted(iconKind)));
        }
        protected void EndLoad(SvgIconKind iconKind) {
            loadInProcess--;
            if(loadInProcess != 0) return;
            // The counter is already zero here, so NotifyChanges raises Changed directly instead
            // of queueing again; the batch is copied before it is cleared.
            if(changesBatch.Any()) {
                NotifyChanges(changesBatch.ToArray());
                changesBatch.Clear();
            }
            Provider.Invoke(new Action(() => RaiseLoadEnded(iconKind)));
        }
        protected void RaiseLoadStarted(SvgIconKind iconKind) {
            LoadStarted?.Invoke(this, new CustomIconsLoadEventArgs(iconKind));
        }
        protected void RaiseLoadEnded(SvgIconKind iconKind) {
            LoadEnded?.Invoke(this, new CustomIconsLoadEventArgs(iconKind));
        }
        protected void RaiseChanged(CustomIconsFolderLoadInfo[] loadInfos) {
            Changed?.Invoke(this, new CustomIconsCollectionChangedEventArgs(loadInfos));
        }
        SvgIconGalleryItemGroup GetIconsGroup(SvgIconKind iconKind) {
            // Groups come from the shared service locator, so the same group is used for every
            // call with one icon kind.
            return Services.GetService<SvgIconGalleryGroupService>().GetGroup(iconKind);
        }
    }

    /// <summary>
    /// Carries the folder load infos whose icons were added, removed or reloaded, in the order they
    /// were notified.
    /// </summary>
    public class CustomIconsCollectionChangedEventArgs {
        public CustomIconsCollectionChangedEventArgs(CustomIconsFolderLoadInfo[] changedItems) {
            ChangedItems = changedItems;
        }
        public CustomIconsFolderLoadInfo[] ChangedItems { get; private set; }
    }
    public class CustomIconsLoadEventArgs : EventArgs {
        public CustomIconsLoadEventArgs(SvgIconKind iconKind) {
            IconKind = iconKind;
        }
        public SvgIconKind IconKind { get; private set; }
    }
}
