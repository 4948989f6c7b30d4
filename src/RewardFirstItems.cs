/*
 * Queues first-time achievement rewards and shows them one at a time. Each ShowFirst method
 * enables the component and enqueues fixed parameters. Update waits while the timer runs, hides
 * the popup when it ends, then dequeues the next reward, and disables itself when the queue is
 * empty. Show pays a reward only if the Database has no record of it, then records it and adds the
 * amount to the score.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Skill.Framework;

public class RewardFirstItems : MonoBehaviour
{
    class RewardParams
    {
        public RewardParams(int id, int reward, string key, int index)
        {
            Id = id;
            Reward = reward;
            Key = key;
            Index = index;
        }

        public int Id { get; private set; }

        public int Reward { get; private set; }

        public string Key { get; private set; }

        public int Index { get; private set; }
    }

    public GameObject Object;

    public Text Text;

    TimeWatch _TW;

    public float Duration = 3;

    public static RewardFirstItems Instance { get; private set; }

    /// <summary>
    /// One flag per reward index (0–5 are used), so each reward is considered at most once while
    /// this object lives.
    /// </summary>
    bool[] _Checks;

    Queue<RewardParams> _Rewards;

    void Awake()
    {
        _Rewards = new Queue<RewardParams>();
        Instance = this;
        _Checks = new bool[10];
    }

    public void ShowFirstBooster()
    {
        enabled = true;
        _Rewards.Enqueue(new RewardParams(9431245, 300, "FirstBooster", 0));
    }

    public void ShowFirstGrenade()
    {
        enabled = true;
        _Rewards.Enqueue(new RewardParams(9432243, 300, "FirstGrenade", 1));
    }

    public void ShowFirstMortar()
    {
        enabled = true;
        _Rewards.Enqueue(new RewardParams(9433486, 500, "FirstMortar", 2));
    }

    public void ShowFirstChangeChar()
    {
        enabled = true;
        _Rewards.Enqueue(new RewardParams(9413486, 600, "FirstChangeChar", 3));
    }

    public void ShowFirstFiveLevels()
    {
        enabled = true;
        _Rewards.Enqueue(new RewardParams(9313486, 300, "FirstFiveLevels", 4));
    }

    public void ShowFirstTenLevels()
    {
        enabled = true;
        _Rewards.Enqueue(new RewardParams(9513486, 500, "FirstTenLevels", 5));
    }

    void Show(int id, int reward, string key, int index)
    {
        if (!_Checks[index])
        {
            if (!Database.IsRewardedBefore(id))
            {
                Database.SetAsRewardedStage(id);
                // The text reads as the localized key, a new line, then the localized reward label
                // and the amount.
                Text.text = string.Format("{0}\n{1} {2}", TextManager.GetText(key), TextManager.GetText("Reward"), TextManager.GetText(reward));
                Object.SetActive(true);
                enabled = true;
                _TW.Begin(Duration, true);
                GameController.Instance.AddScore(reward);

            }

            // Set even when the Database already had the reward, so that index is skipped from
            // then on and the next Update moves to the next queued item.
            _Checks[index] = true;
        }
    }

    void Update()
    {
        if (_TW.IsEnabled)
        {
            if (_TW.IsOver)
            {
                _TW.End();
                Object.SetActive(false);
            }
        }
        else
        {
            if (_Rewards.Count > 0)
            {
                var reward =_Rewards.Dequeue();
                Show(reward.Id, reward.Reward, reward.Key, reward.Index);
            }
            else
            {
                enabled = false;
            }
           
        }
    }

}
