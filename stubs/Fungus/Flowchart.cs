// Stand-in for Fungus (Fungus): a Flowchart keeps its integer and string variables and starts, from
// the next frame, the block that answers a message. The blocks are scene content: the host (play/)
// gives each scene's flowchart its blocks. A block's dialogue waits for one Submit press. As in
// Fungus, a message to a block that is still running is ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        readonly HashSet<string> running = new HashSet<string>();

        /// <summary>The blocks of this flowchart by the message that starts them.</summary>
        public Dictionary<string, Func<Flowchart, IEnumerator>> blocks = new Dictionary<string, Func<Flowchart, IEnumerator>>();

        /// <summary>Raised for every message received (the host prints it).</summary>
        public static event Action<Flowchart, string> MessageReceived;

        public void SendFungusMessage(string message)
        {
            if (running.Contains(message)) return;
            MessageReceived?.Invoke(this, message);
            if (blocks.TryGetValue(message, out var block)) { running.Add(message); StartCoroutine(Run(message, block)); }
        }

        IEnumerator Run(string message, Func<Flowchart, IEnumerator> block)
        {
            yield return null;
            yield return StartCoroutine(block(this));
            running.Remove(message);
        }

        /// <summary>A Say dialogue: open until one Submit press closes it.</summary>
        public static IEnumerator WaitForSubmit()
        {
            while (!Input.GetButtonDown("Submit")) yield return null;
            yield return null;
        }

        public void SetIntegerVariable(string key, int value) => ints[key] = value;
        public int GetIntegerVariable(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        /// <summary>How often the `message` variable was written (the host shows a message once).</summary>
        public int MessageWrites { get; private set; }

        public void SetStringVariable(string key, string value)
        {
            strings[key] = value;
            if (key == "message") MessageWrites++;
        }
        public string GetStringVariable(string key) => strings.TryGetValue(key, out var v) ? v : "";
    }
}
