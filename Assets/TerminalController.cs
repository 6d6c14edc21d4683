/*
 * Keeps a bounded list of log entries and, once a view is attached, one text object per entry.
 * Entries logged before SetViewRef are stored without a line and get one when the view arrives.
 * Line creation and toggling both read the same set of hidden types, and trimming destroys the
 * oldest entry's line together with the entry.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

/// <summary>
/// The dev console's log: every Unity log message and every Log call becomes a text line under the
/// view's DebugTextContainer. Toggling a type hides or shows its lines; only the newest MaxLines
/// are kept.
/// </summary>
public class TerminalController : ITerminalController
{
    private const int MaxLines = 100;

    private readonly List<TerminalMessage> _messages = new List<TerminalMessage>();
    private readonly HashSet<DebugType> _hiddenTypes = new HashSet<DebugType>();
    private ITerminalViewRef _viewRef;

    public TerminalController(ITerminalViewModelEvents events)
    {
        events.WhenTypeToggled.Subscribe(HandleTypeToggled);
        // The first five DebugTypes mirror Unity's LogType.
        Application.logMessageReceived += (condition, stackTrace, type) => Log(condition, (DebugType)type);
    }

    public void SetViewRef(ITerminalViewRef viewRef)
    {
        _viewRef = viewRef;
        // Replays the stored entries, at most MaxLines of them, into the new container, so history
        // logged before the view existed shows up.
        _messages.ForEach(CreateLine);
    }

    public void Log(string message, DebugType type)
    {
        var entry = new TerminalMessage(message, type);
        _messages.Add(entry);
        CreateLine(entry);

        // Trimming comes after the new line is made, so the list briefly holds 101 entries and
        // then drops back to 100. The oldest entry has no line if it was logged before any view
        // was set.
        if (_messages.Count > MaxLines)
        {
            if (_messages[0].Line != null)
                Object.Destroy(_messages[0].Line);
            _messages.RemoveAt(0);
        }
    }

    public void LogError(string message)
    {
        Log(message, DebugType.Error);
    }

    public void LogWarning(string message)
    {
        Log(message, DebugType.Warning);
    }

    private void CreateLine(TerminalMessage entry)
    {
        if (_viewRef == null)
            return;

        entry.Line = Object.Instantiate(ResourceDumpMB.Instance.TerminalDebugTextPrefab, _viewRef.DebugTextContainer);
        entry.Line.GetComponent<Text>().text = "[" + entry.Type + "] " + entry.Message;
        // A new line starts hidden if its type is currently toggled off.
        entry.Line.SetActive(!_hiddenTypes.Contains(entry.Type));
    }

    private void HandleTypeToggled(DebugType type)
    {
        // Remove returns false when the type was not hidden, so each call flips the type between
        // hidden and shown.
        if (!_hiddenTypes.Remove(type))
            _hiddenTypes.Add(type);

        foreach (var entry in _messages)
        {
            if (entry.Type == type && entry.Line != null)
                entry.Line.SetActive(!_hiddenTypes.Contains(type));
        }
    }

    private class TerminalMessage : ITerminalMessage
    {
        public TerminalMessage(string message, DebugType type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; private set; }
        public DebugType Type { get; private set; }
        public GameObject Line { get; set; }
    }
}
