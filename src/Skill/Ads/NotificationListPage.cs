/*
 * Shows the inbox as a scrolling list on a menu page, with a detail view for the selected
 * notification. Start fills the scroll view once from the manager. The scroll view calls
 * InitializeNotification for each item object it sets up, which binds the notification and records
 * the item in _Items. Selecting by id is deferred: Start, Show and Select(int) only store an id,
 * and Update selects the matching item once items exist. Show mirrors the list and detail anchors
 * for right-to-left languages, and Hide asks the manager to save the list.
 */
using System;
using System.Collections.Generic;
using Skill.Framework;
using Skill.Framework.ModernUI;
using UnityEngine;

namespace Skill.Ads
{
    /// <summary>
    /// Creates Notification list view
    /// </summary>
    public class NotificationListPage : MenuPage
    {
        public RectTransform ListView;
        /// <summary>
        /// Must carry a NotificationItemView component. If it has none, _ItemView is null and
        /// selection changes only the list highlight.
        /// </summary>
        public RectTransform ItemView;
        public DynamicScrollView ScrollView;

        /// <summary>
        /// Keeps the notifications from being added to the scroll view more than once.
        /// </summary>
        bool _IsLoaded = false;
        /// <summary>
        /// Filled by InitializeNotification as the scroll view sets up item objects, not in Start,
        /// so it may stay empty for a while after loading.
        /// </summary>
        List<NotificationItem> _Items;
        NotificationItemView _ItemView;

        /// <summary>
        /// Anchors as set in the scene, cached in Awake so Show can mirror them for right-to-left
        /// text and restore them otherwise.
        /// </summary>
        Vector2 _ListViewAnchorMin;
        Vector2 _ListViewAnchorMax;
        Vector2 _ItemViewAnchorMin;
        Vector2 _ItemViewAnchorMax;

        protected override void GetReferences()
        {
            base.GetReferences();
            _ItemView = ItemView.GetComponent<NotificationItemView>();
        }
        protected override void Awake()
        {
            base.Awake();
            // Registered before Start adds anything, so every item the scroll view builds passes
            // through InitializeNotification.
            ScrollView.Initialize = InitializeNotification;
            _Items = new List<NotificationItem>();

            _ListViewAnchorMin = ListView.anchorMin;
            _ListViewAnchorMax = ListView.anchorMax;
            _ItemViewAnchorMin = ItemView.anchorMin;
            _ItemViewAnchorMax = ItemView.anchorMax;
        }

        /// <summary>
        /// Id waiting to be selected by Update; -1 means none.
        /// </summary>
        int _NextNotificationIdToShow = -1;

        protected override void Start()
        {
            base.Start();
            // If the manager is missing or returns null, _IsLoaded stays false and the list stays
            // empty. Start runs only once, so no later reload is attempted.
            if (!_IsLoaded && NotificationManager.Instance != null)
            {
                var notifications = NotificationManager.Instance.GetNotifications();
                if (notifications != null)
                {
                    foreach (var notification in notifications)
	                {
                        ScrollView.Add(notification);
	                }
                    _IsLoaded = true;
                    if (notifications.Length > 0)
                    {
                        // Preselects the last notification in the array once its item exists.
                        _NextNotificationIdToShow = notifications[notifications.Length - 1].Id;
                    }
                }
            }

        }
        public override void Show()
        {
            base.Show();
            if (Localization.Instance != null)
            {
                if (Localization.Instance.SelectedLanguage.RightToLeft)
                {
                    // Mirrors horizontally: x anchors of 0.1 to 0.4 become 0.6 to 0.9, while the y
                    // anchors stay as they are.
                    ListView.anchorMin = new Vector2(1f - _ListViewAnchorMax.x, _ListViewAnchorMin.y);
                    ListView.anchorMax = new Vector2(1f - _ListViewAnchorMin.x, _ListViewAnchorMax.y);
                    ItemView.anchorMin = new Vector2(1f - _ItemViewAnchorMax.x, _ItemViewAnchorMin.y);
                    ItemView.anchorMax = new Vector2(1f - _ItemViewAnchorMin.x, _ItemViewAnchorMax.y);
                }
                else
                {
                    ListView.anchorMin = _ListViewAnchorMin;
                    ListView.anchorMax = _ListViewAnchorMax;
                    ItemView.anchorMin = _ItemViewAnchorMin;
                    ItemView.anchorMax = _ItemViewAnchorMax;
                }
            }
            // When no item is selected, the last item in _Items is scheduled, so opening the page
            // shows a notification whenever there is one.
            var notSelected = true;
            foreach (var item in _Items)
            {
                if (item.IsSelected)
                {
                    notSelected = false;
                    break;
                }
            }
            if (notSelected && _Items.Count > 0)
            {
                _NextNotificationIdToShow = _Items[_Items.Count - 1].Notification.Id;
            }
            if (GoogleAnalytics.Analytics != null)
            {
                GoogleAnalytics.Analytics.LogScreen("Inbox");
            }
        }
        public override void Hide()
        {
            base.Hide();
            if (NotificationManager.Instance != null)
            {
                NotificationManager.Instance.SaveNotificationList();
            }
        }
        void InitializeNotification(GameObject item, int index, object userData)
        {
            // userData is the object passed to ScrollView.Add in Start, a Notification.
            NotificationList.Notification notification = (NotificationList.Notification)userData;
            NotificationItem notificationItem = item.GetComponent<NotificationItem>();
            if (notificationItem != null)
            {
                notificationItem.ListView = this;
                notificationItem.Notification = notification;
                // The scroll view may hand back the same item object again, so selection is reset
                // and Contains keeps each object in _Items only once.
                notificationItem.IsSelected = false;
                if (!_Items.Contains(notificationItem))
                {
                    _Items.Add(notificationItem);
                }
            }
        }

        /// <summary>
        /// Only records the id; the selection happens on a later Update, once an item for it may
        /// exist.
        /// </summary>
        public void Select(int notificationId)
        {
            _NextNotificationIdToShow = notificationId;
        }
        /// <summary>
        /// Clears every highlight before setting one, so at most one item is selected. A null item
        /// just clears them all.
        /// </summary>
        public void Select(NotificationItem item)
        {
            foreach (var other in _Items)
            {
                other.IsSelected = false;
            }
            if (item != null)
            {
                item.IsSelected = true;
                if (_ItemView != null)
                {
                    _ItemView.Show(item);
                }
            }
        }

        protected override void Update()
        {
            base.Update();
            // The id is cleared after one pass whether or not a match was found, so an id with no
            // item is dropped rather than retried.
            if (_IsLoaded && _NextNotificationIdToShow >= 0 && _Items.Count > 0)
            {
                foreach (var item in _Items)
                {
                    if (item.Notification.Id == _NextNotificationIdToShow)
                    {
                        this.Select(item);
                        break;
                    }
                }
                _NextNotificationIdToShow = -1;
            }
        }
    }
}
