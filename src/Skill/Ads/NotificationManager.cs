/*
 * Keeps one persistent instance that downloads the notification list for this app, merges it into
 * the saved copy, fetches missing images and filters what the inbox shows by user tags. Awake
 * loads the saved list from disk, Start arms a short timer, and Update starts the TryAgain
 * coroutine when the timer expires and no download is running. TryAgain parses the downloaded XML,
 * merges and saves it, then downloads images; any failure rearms the timer with RetryInterval so
 * the whole pass runs again. User tags are kept in PlayerPrefs under TagsKey and are read lazily
 * by ValidateUserTags before AddTag and RemoveTag change them.
 */
using System;
using System.Collections;
using System.IO;

using Skill.Framework;
using Skill.Framework.IO;

using UnityEngine;

namespace Skill.Ads
{
    public class NotificationManager : MonoBehaviour
    {
        private const string TagsKey = "NMUSERTAGS";

        /// <summary>
        /// Set by the first instance to wake; any later instance destroys its own game object.
        /// </summary>
        public static NotificationManager Instance { get; private set; }

        public string PersianUrl = "http://fa.notifications.example/gamedata/Adv/NotificationList.xml";
        public string EnglishUrl = "http://en.notifications.example/gamedata/Adv/NotificationList.xml";

        public bool Persian = true;

        /// <summary>
        /// Delay handed to the retry timer after a failed pass.
        /// </summary>
        public float RetryInterval = 200f;

        /// <summary>
        /// Stops Update from starting a second TryAgain while one is running.
        /// </summary>
        bool _IsDownloading = false;
        bool _StopDownload = false;
        /// <summary>
        /// Starts true in each pass and is set false by any failure, which decides whether the
        /// timer is rearmed.
        /// </summary>
        bool _IsDownloadCompleted = false;
        TimeWatch _RetryTW;

        NotificationList _NotificationList;
        /// <summary>
        /// Null until ValidateUserTags first runs.
        /// </summary>
        NotificationList.TagList _UserTags;

        /// <summary>
        /// Loads the tags once and guarantees a non-null Tags array afterwards. A failed read is
        /// logged and leaves an empty tag list.
        /// </summary>
        void ValidateUserTags()
        {
            if (_UserTags == null)
            {
                _UserTags = new NotificationList.TagList();
                if (PlayerPrefs.HasKey(TagsKey))
                {
                    try
                    {
                        PCSaveGame.LoadXmlFromPlayerPrefs(_UserTags, TagsKey, null);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                    }
                }
            }
            if (_UserTags.Tags == null)
            {
                _UserTags.Tags = new string[0];
            }
        }
        bool IsTagRegistered(string tag)
        {
            if (string.IsNullOrEmpty(tag))
                return false;
            if (_UserTags != null && _UserTags.Tags != null)
            {
                for (int i = 0; i < _UserTags.Tags.Length; i++)
                {
                    // Case-insensitive, so a registered "Beta" matches a notification tagged
                    // "beta".
                    if (tag.Equals(_UserTags.Tags[i], StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        void SaveUserTags()
        {
            // Writes only after a change, then marks the tags clean so a repeated call does not
            // write again.
            if (_UserTags != null && _UserTags.IsDirty)
            {
                PCSaveGame.SaveXmlToPlayerPrefs(_UserTags, TagsKey, null);
                _UserTags.SetAsClean();
            }
        }

        public void AddTag(string tag)
        {
            if (!string.IsNullOrEmpty(tag))
            {
                ValidateUserTags();
                // A tag already registered, ignoring case, is not added twice.
                if (!IsTagRegistered(tag))
                {
                    string[] tags = _UserTags.Tags;
                    Skill.Framework.Utility.Array.Add(ref tags, tag);
                    _UserTags.Tags = tags;
                    SaveUserTags();
                }
            }
        }
        public void RemoveTag(string tag)
        {
            if (!string.IsNullOrEmpty(tag))
            {
                ValidateUserTags();
                if (IsTagRegistered(tag))
                {
                    string[] tags = _UserTags.Tags;
                    Skill.Framework.Utility.Array.Remove(ref tags, tag);
                    _UserTags.Tags = tags;
                    SaveUserTags();
                }
            }
        }
        /// <summary>
        /// A notification passes if it has no tags, or if any of its tags is registered; for
        /// example, tags {"vip","beta"} pass for a user who has "BETA". It reads _UserTags as they
        /// are, so until AddTag or RemoveTag has run in this session, only untagged notifications
        /// pass.
        /// </summary>
        public NotificationList.Notification[] GetNotifications()
        {
            System.Collections.Generic.List<NotificationList.Notification> list = new System.Collections.Generic.List<NotificationList.Notification>();
            foreach (var noti in _NotificationList.Notifications)
            {
                if (noti.Tags == null || noti.Tags.Tags == null || noti.Tags.Tags.Length == 0)
                {
                    list.Add(noti);
                    continue;
                }
                foreach (var tag in noti.Tags.Tags)
                {
                    if (IsTagRegistered(tag))
                    {
                        list.Add(noti);
                        break;
                    }
                }
            }
            return list.ToArray();
        }
        public void StopDownload()
        {
            _StopDownload = true;
        }
        /// <summary>
        /// Arms the retry timer with 1 so that Update starts a pass when it expires. While a pass
        /// is running, nothing is armed.
        /// </summary>
        public void StartDownload()
        {
            _StopDownload = false;
            if (!_IsDownloading)
            {
                _RetryTW.Begin(1f, false);
            }
        }
        void LoadNotificationList()
        {
            _NotificationList = new NotificationList();
            // An empty array rather than null, so GetNotifications can iterate even when no file
            // exists.
            _NotificationList.Notifications = new NotificationList.Notification[0];
            if (File.Exists(Utility.NotificationListFilePath))
            {
                try
                {
                    PCSaveGame.LoadFromXmlFile(_NotificationList, Utility.NotificationListFilePath, null);
                }
                catch (Exception ex)
                {
                    // A file that fails to load is treated as an empty list and stays on disk
                    // until the next save replaces it.
                    _NotificationList.Notifications = new NotificationList.Notification[0];
                    Debug.LogException(ex);
                }
            }
        }
        public void SaveNotificationList()
        {
            // Nothing is written unless the list or one of its notifications changed.
            if (_NotificationList != null && _NotificationList.IsDirty)
            {
                string file = Utility.NotificationListFilePath;
                string directory = Path.GetDirectoryName(file);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                PCSaveGame.SaveToXmlFile(_NotificationList, file, null);
                // Reached only after the write returns, so if the write throws the list stays
                // dirty and the next call tries again.
                _NotificationList.SetAsClean();
            }
        }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                _IsDownloading = false;

                // The instance and its list survive scene loads, so the list is read from disk
                // once per run.
                DontDestroyOnLoad(gameObject);
                LoadNotificationList();
            }
            else
            {
                Destroy(gameObject);
            }
        }
        private void Start()
        {
            _IsDownloading = false;
            StartDownload();
        }
        private void Update()
        {
            if (_RetryTW.IsEnabledAndOver && !_StopDownload && !_IsDownloading)
            {
                // Stopping the timer here makes each expiry start only one pass.
                _RetryTW.End();
                StartCoroutine(TryAgain());
            }
        }
        string GetUrl()
        {
            if (Persian)
            {
                return PersianUrl;
            }
            else
            {
                return EnglishUrl;
            }
        }
        IEnumerator TryAgain()
        {
            _IsDownloading = true;
            // Assumes success; every failure path below sets it back to false.
            _IsDownloadCompleted = true;
            var notificationListWWW = new WWW(GetUrl());
            yield return notificationListWWW;
            if (notificationListWWW.isDone)
            {
                if (!string.IsNullOrEmpty(notificationListWWW.error))
                {
                    print(notificationListWWW.error);
                    _IsDownloadCompleted = false;
                }
                else if (notificationListWWW.bytesDownloaded > 0 && notificationListWWW.bytes != null)
                {
                    try
                    {
                        var newList = new NotificationList();
                        PCSaveGame.LoadFromXmlContent(newList, notificationListWWW.text);

                        // Merge, then save, so the file holds only this app's notifications with
                        // their Read flags carried over.
                        MergeNotifications(newList);

                        SaveNotificationList();

                    }
                    catch (Exception ex)
                    {
                        Debug.LogException(ex);
                        _IsDownloadCompleted = false;
                    }
                }
                else
                {
                    _IsDownloadCompleted = false;
                }
            }
            // Images are checked even when the list download failed, using the list already in
            // memory.
            if (_NotificationList != null && _NotificationList.Notifications != null)
            {
                foreach (var n in _NotificationList.Notifications)
                {
                    // Only bare file names are used as local image names, so entries such as
                    // "../x.png" or "dir/x.png" are skipped and no file is written outside the
                    // image folder.
                    if (IsPlainFileName(n.ImageName))
                    {
                        string url = n.ImageUrl;
                        // Images already on disk are not downloaded again.
                        if (!string.IsNullOrEmpty(url) && !File.Exists(Utility.GetNoteImageFile(n.ImageName)))
                        {
                            WWW imageWWW = new WWW(url);
                            yield return imageWWW;
                            if (!string.IsNullOrEmpty(imageWWW.error))
                            {
                                print(imageWWW.error);
                                _IsDownloadCompleted = false;
                            }
                            else
                            {
                                var tex = imageWWW.texture;
                                if (tex != null)
                                {
                                    if (!Utility.SaveTextureToFile(tex, Utility.GetNoteImageFile(n.ImageName)))
                                    {
                                        _IsDownloadCompleted = false;
                                    }
                                    // The texture is destroyed once handled, whether or not saving
                                    // it succeeded.
                                    Destroy(tex);
                                }
                                else
                                {
                                    _IsDownloadCompleted = false;
                                }
                            }
                        }
                    }
                }
            }
            if (!_IsDownloadCompleted)
            {
                // Any failure repeats the whole pass, list and images, after RetryInterval.
                _RetryTW.Begin(RetryInterval, true);
            }
            else 
            {
                print("Download Notifications Completed");
            }
            // Cleared last, so Update cannot start a new pass while this one is still running.
            _IsDownloading = false;
            yield return null;
        }
        /// <summary>
        /// True only for a non-empty name that is not "." or "..", has no invalid file-name
        /// characters and has no directory part.
        /// </summary>
        static bool IsPlainFileName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return false;
            if (name == "." || name == "..")
                return false;
            if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return false;
            return Path.GetFileName(name) == name;
        }
        /// <summary>
        /// Linear search by Id in the current list; returns the first match, or null when there is
        /// none.
        /// </summary>
        NotificationList.Notification GetNotById(int id)
        {
            if (_NotificationList != null && _NotificationList.Notifications != null)
            {
                foreach (var n in _NotificationList.Notifications)
                {
                    if (n.Id == id)
                        return n;
                }
            }
            return null;
        }
        /// <summary>
        /// Replaces the whole stored list with the downloaded entries whose BundleIdentifier equals
        /// this app's, so notifications missing from the download are dropped. A kept entry whose
        /// Id is already present gets the old Read flag, so read notifications stay read.
        /// </summary>
        void MergeNotifications(NotificationList newList)
        {
            if (newList == null)
                return;
            if (newList.Notifications == null)
                return;
            if (_NotificationList == null)
            {
                _NotificationList = new NotificationList();
                _NotificationList.Notifications = new NotificationList.Notification[0];
            }
            var mergedList = new System.Collections.Generic.List<NotificationList.Notification>();
            foreach (var n in newList.Notifications)
            {
                if (n.BundleIdentifier == Application.bundleIdentifier)
                {
                    // Looks in the old list, which is replaced only at the end of the method.
                    var old = GetNotById(n.Id);
                    if (old != null)
                    {
                        n.Read = old.Read;
                    }
                    mergedList.Add(n);
                }
            }
            // ToArray returns a new array, so the setter always marks the list dirty and the
            // following save writes it.
            _NotificationList.Notifications = mergedList.ToArray();
        }

        /// <summary>
        /// System.DateTime throws ArgumentOutOfRangeException for out-of-range parts, such as the
        /// month 0 held by a default NotificationList.DateTime.
        /// </summary>
        DateTime ToSystemDateTime(NotificationList.DateTime date)
        {
            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        }
    }
}
