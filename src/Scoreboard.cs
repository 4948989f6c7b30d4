using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Fetches the high-score list from GetUrl and posts scores to PostUrl. The values of the fields
/// marked Hash, followed by Security, are signed into a "Hash" field the server checks.
/// </summary>
public abstract class Scoreboard : MonoBehaviour
{
    public class Field
    {
        public string Name;
        public string Value;
        public bool Hash;
    }

    protected abstract string Security { get; }
    protected abstract string GetUrl { get; }
    protected abstract string PostUrl { get; }

    // The error of the last request, or null.
    public string Error { get; private set; }

    protected virtual void OnGetError()
    {
    }

    /// <summary>
    /// Fetches the list for the player with this id; done gets the text, or null after an error.
    /// </summary>
    public void Get(string id, Action<string> done)
    {
        var form = new WWWForm();
        form.AddField("Id", id);
        StartCoroutine(Send(GetUrl, form, true, done));
    }

    public void Post(Field[] fields, Action<string> done)
    {
        var form = new WWWForm();
        var signed = new StringBuilder();
        foreach (var field in fields)
        {
            form.AddField(field.Name, field.Value);
            if (field.Hash)
            {
                signed.Append(field.Value);
            }
        }
        signed.Append(Security);
        var hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(signed.ToString()));
        form.AddField("Hash", BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant());
        StartCoroutine(Send(PostUrl, form, false, done));
    }

    private IEnumerator Send(string url, WWWForm form, bool get, Action<string> done)
    {
        var www = new WWW(url, form);
        yield return www;
        Error = www.error;
        if (string.IsNullOrEmpty(Error))
        {
            done(www.text);
        }
        else
        {
            if (get)
            {
                OnGetError();
            }
            done(null);
        }
    }
}
