using UnityEngine;
using UnityEngine.UI;

namespace Skill.Ads
{
    /// <summary>
    /// The inbox button of the start page.
    /// </summary>
    public class NotificationButton : MonoBehaviour
    {
        public NotificationListPage Page;

        void Start()
        {
            var button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(Show);
            }
        }

        public void Show()
        {
            Page.Menu.ShowPage(Page);
        }

        /// <summary>
        /// Opens the inbox at the newest unread notification marked ForceShow; false when none.
        /// </summary>
        public bool ShowForceIfExist()
        {
            if (NotificationManager.Instance == null)
            {
                return false;
            }
            var notifications = NotificationManager.Instance.GetNotifications();
            for (int i = notifications.Length - 1; i >= 0; i--)
            {
                if (notifications[i].ForceShow && !notifications[i].Read)
                {
                    // Selected after Show, which otherwise picks the newest one.
                    Show();
                    Page.Select(notifications[i].Id);
                    return true;
                }
            }
            return false;
        }
    }
}
