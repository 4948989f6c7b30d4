/*
 * Dialog that waits until network time syncs, then starts the game clock from it. Show gets the
 * InternetTime component and starts a coroutine that waits out any sync in progress, requests a
 * new one and polls until it ends. On success the coroutine sets a flag, and the next Update
 * consumes it to set the clock's start time and close the dialog. On failure it shows an error
 * text and reveals the buttons.
 */
using System;
using System.Collections;
using UnityEngine;

public class CheckServerDialog : Dialog
{
    public GameObject Buttons;
    public GameObject Loading;

    private InternetTime _InternetTime;

    private bool _Success;
    private DateTime _DateTime;

    public override void Show()
    {
        base.Show();
        _InternetTime = GetComponent<InternetTime>();
        _Success = false;
        Check();
    }

    private void EnableButtons(bool enable)
    {
        Buttons.SetActive(enable);
    }
    public void Check()
    {
        StartCoroutine(CheckCoroutine());
    }

    private IEnumerator CheckCoroutine()
    {
        Loading.SetActive(true);
        EnableButtons(false);
        _Success = false;
        Description.text = TextManager.GetText("ConnectingServer");
        // Waits out a sync that is already running, so Sync is not started while the component is
        // busy.
        while (_InternetTime.IsBusy)
        {
            yield return new WaitForSeconds(0.5f);
        }
        _InternetTime.Sync();

        while (_InternetTime.IsBusy)
        {
            yield return new WaitForSeconds(0.2f);
        }

        if (_InternetTime.IsSynced)
        {
            _DateTime = _InternetTime.DateTime;
            _Success = true;
        }
        else
        {
            // On failure the stored time is reset to MinValue.
            _DateTime = DateTime.MinValue;
            SetAsError();
        }
        if (!_Success)
        {
            EnableButtons(true);
        }
        Loading.SetActive(false);
        yield return null;
    }

    private void SetAsError()
    {
        Description.text = TextManager.GetText("InternetError");
        _Success = false;
    }

    protected override void Update()
    {
        base.Update();
        // Success is acted on in Update; clearing the flag first means the clock is set and the
        // dialog closed once per success.
        if (_Success)
        {
            _Success = false;
            GameClock.Instance.SetGameStartDateTime(_DateTime);
            Back();
        }
    }
}
