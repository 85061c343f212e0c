// Stand-in for Easy Movie Texture's video player (MediaPlayerCtrl): plays placeholder videos, text files holding their length in seconds.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// A video player on the game clock. Load reads the url as a file path (a file:// prefix is stripped) whose
/// content is the video's length in seconds; playing advances the position each frame and raises OnEnd at the
/// end. A url that can't be read raises OnVideoError once the player finds out (in PlayWaitMediaReady or the
/// next Update).
/// </summary>
public class MediaPlayerCtrl : MonoBehaviour
{
    /// <summary>
    /// The player's states, as Describe prints them.
    /// </summary>
    internal enum State
    {
        NotReady,
        Ready,
        Playing,
        Paused,
        Stopped,
        Error
    }

    /// <summary>Error code: the file could not be read.</summary>
    internal const int ErrorFileUnreadable = 1;

    /// <summary>Error code: the file does not hold a length in seconds.</summary>
    internal const int ErrorNotAVideo = 2;

    /// <summary>How long a readable video takes to load its first frame, as a cloud video does.</summary>
    internal const float LoadSeconds = 0.5f;

    public Action OnEnd;

    /// <summary>
    /// Raised with an error code (ErrorFileUnreadable or ErrorNotAVideo) and an extra code (always 0).
    /// </summary>
    public Action<int, int> OnVideoError;

    public Action OnVideoFirstFrameReady;

    internal State CurrentState = State.NotReady;
    internal float Length;
    internal float Position;
    private int pendingError;
    private bool firstFrameReadySent;

    public void Load(string url)
    {
        Length = 0f;
        Position = 0f;
        firstFrameReadySent = false;
        pendingError = 0;
        CurrentState = State.NotReady;

        string path = url ?? string.Empty;
        if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
        {
            path = path.Substring("file://".Length);
        }
        string text;
        try
        {
            text = File.ReadAllText(path);
        }
        catch (Exception)
        {
            pendingError = ErrorFileUnreadable;
            return;
        }
        float length;
        if (!float.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out length)
            || float.IsNaN(length) || float.IsInfinity(length) || length < 0f)
        {
            pendingError = ErrorNotAVideo;
            return;
        }
        Length = length;
        CurrentState = State.Ready;
    }

    public void Play()
    {
        if (CurrentState == State.Ready || CurrentState == State.Paused || CurrentState == State.Stopped)
        {
            CurrentState = State.Playing;
        }
    }

    public void Pause()
    {
        if (CurrentState == State.Playing)
        {
            CurrentState = State.Paused;
        }
    }

    public void Stop()
    {
        if (CurrentState == State.Ready || CurrentState == State.Playing || CurrentState == State.Paused)
        {
            CurrentState = State.Stopped;
            Position = 0f;
        }
    }

    public void UnLoad()
    {
        Length = 0f;
        Position = 0f;
        pendingError = 0;
        firstFrameReadySent = false;
        CurrentState = State.NotReady;
    }

    /// <summary>
    /// Waits a frame, then reports a load error, or waits LoadSeconds for the first frame, then starts the loaded
    /// video and raises OnVideoFirstFrameReady (once per load).
    /// </summary>
    public IEnumerator PlayWaitMediaReady()
    {
        yield return null;
        if (pendingError == 0)
        {
            yield return new WaitForSeconds(LoadSeconds);
        }
        if (pendingError != 0)
        {
            RaiseError();
            yield break;
        }
        if (CurrentState == State.NotReady || CurrentState == State.Error || firstFrameReadySent)
        {
            yield break;
        }
        Play();
        firstFrameReadySent = true;
        if (OnVideoFirstFrameReady != null)
        {
            OnVideoFirstFrameReady();
        }
    }

    private void Update()
    {
        if (pendingError != 0)
        {
            RaiseError();
            return;
        }
        if (CurrentState != State.Playing)
        {
            return;
        }
        Position += Time.deltaTime;
        if (Position >= Length)
        {
            Position = 0f;
            CurrentState = State.Stopped;
            if (OnEnd != null)
            {
                OnEnd();
            }
        }
    }

    private void RaiseError()
    {
        int errorCode = pendingError;
        pendingError = 0;
        CurrentState = State.Error;
        if (OnVideoError != null)
        {
            OnVideoError(errorCode, 0);
        }
    }

    internal override string Describe()
    {
        if (CurrentState == State.Playing || CurrentState == State.Paused)
        {
            return "MediaPlayerCtrl " + CurrentState + " " + Position.ToString("0.##", CultureInfo.InvariantCulture)
                + "/" + Length.ToString("0.##", CultureInfo.InvariantCulture);
        }
        return "MediaPlayerCtrl " + CurrentState;
    }
}
