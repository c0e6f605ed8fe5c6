// Stand-in for Reign's MessageBoxManager (Reign plug-in): a shown box is logged and waits until the host or a test answers it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Reign
{
    public sealed class PendingMessageBox
    {
        public readonly string Title;
        public readonly string Message;
        public readonly MessageBoxTypes Type;
        internal readonly MessageBoxCallback Callback;

        internal PendingMessageBox(string title, string message, MessageBoxTypes type, MessageBoxCallback callback)
        {
            Title = title;
            Message = message;
            Type = type;
            Callback = callback;
        }

        public MessageBoxResult[] Buttons
        {
            get
            {
                switch (Type)
                {
                    case MessageBoxTypes.OkCancel: return new[] { MessageBoxResult.Ok, MessageBoxResult.Cancel };
                    case MessageBoxTypes.Confirm: return new[] { MessageBoxResult.Yes, MessageBoxResult.No };
                    default: return new[] { MessageBoxResult.Ok };
                }
            }
        }

        public override string ToString()
        {
            return "MessageBox [" + string.Join("/", Buttons) + "] " + Title + ": " + Message;
        }
    }

    public static class MessageBoxManager
    {
        static readonly List<PendingMessageBox> pending = new List<PendingMessageBox>();

        // Boxes not answered yet, oldest first; the last one is on top and gets the next answer.
        public static IReadOnlyList<PendingMessageBox> Pending { get { return pending.AsReadOnly(); } }

        public static void Show(string title, string message)
        {
            Show(title, message, MessageBoxTypes.Ok, null);
        }

        public static void Show(string title, string message, MessageBoxTypes type, MessageBoxCallback callback)
        {
            PendingMessageBox box = new PendingMessageBox(title, message, type, callback);
            pending.Add(box);
            Debug.Log(box.ToString());
        }

        // Presses a button on the top box; false (box left open) when no box is open or it has no such button.
        public static bool Answer(MessageBoxResult result)
        {
            if (pending.Count == 0)
            {
                Debug.LogWarning("MessageBox: no box is open to answer " + result);
                return false;
            }
            PendingMessageBox box = pending[pending.Count - 1];
            if (Array.IndexOf(box.Buttons, result) < 0)
            {
                Debug.LogWarning("MessageBox: '" + box.Title + "' has no " + result + " button");
                return false;
            }
            pending.RemoveAt(pending.Count - 1);
            Debug.Log("MessageBox answered " + result + ": " + box.Title);
            if (box.Callback != null)
            {
                try { box.Callback(result); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return true;
        }

        // Closes every box without answering (between tests).
        public static void Reset()
        {
            pending.Clear();
        }
    }
}
