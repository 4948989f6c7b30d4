using UnityEngine;
using UnityEngine.UI;

namespace Skill.Ads
{
    /// <summary>
    /// A row of the inbox list; a tap shows its notification in the page's item view.
    /// </summary>
    public class NotificationItem : MonoBehaviour
    {
        public Text Title;
        // Shown while the notification is unread, and while this row is selected.
        public GameObject Unread;
        public GameObject Selected;

        NotificationList.Notification _Notification;
        bool _IsSelected;

        public NotificationListPage ListView { get; set; }

        public NotificationList.Notification Notification
        {
            get { return _Notification; }
            set { _Notification = value; UpdateView(); }
        }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { _IsSelected = value; UpdateView(); }
        }

        void Start()
        {
            var button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(Select);
            }
        }

        public void Select()
        {
            ListView.Select(this);
        }

        public void UpdateView()
        {
            if (Title != null)
            {
                Title.text = _Notification != null ? _Notification.Title : string.Empty;
            }
            if (Unread != null)
            {
                Unread.SetActive(_Notification != null && !_Notification.Read);
            }
            if (Selected != null)
            {
                Selected.SetActive(_IsSelected);
            }
        }
    }
}
