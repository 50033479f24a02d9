/*
 * Queues text messages and hands them one at a time to a GameMessage, moving to the next only
 * after GameMessage raises OnMessageEnd. _Waiting is true while a message is on screen.
 * PushMessage shows a message immediately only when nothing is showing.
 */
using UnityEngine;
using System.Collections;

public class MessagePump : MonoBehaviour 
{
    public struct Message
    {
        public string Text;
        /// <summary>
        /// Passed through untouched to GameMessage.ShowMessage.
        /// </summary>
        public IEnumerator WaitCondition;

        public Message(string text, IEnumerator waitCondition)
        {
            Text = text;
            WaitCondition = waitCondition;
        }
    }

    public GameMessage GameMessageInstance;

    private bool _Waiting;
    private System.Collections.Generic.List<Message> _MessageQueue = new System.Collections.Generic.List<Message>();

    // Use this for initialization
    void Start () 
    {
        GameMessageInstance.OnMessageEnd += OnMessageEnd;
    }

    private void PopMessage()
    {
        if(_MessageQueue.Count > 0)
        {
            // Set before showing, so pushes made during display are queued instead of shown at
            // once.
            _Waiting = true;
            // FIFO: the oldest message is taken from the front.
            Message m = _MessageQueue[0];
            _MessageQueue.RemoveAt(0);
            GameMessageInstance.ShowMessage(m);
        }
    }

    public void PushMessage(string message, System.Collections.IEnumerator waitCondition)
    {
        _MessageQueue.Add(new Message(message, waitCondition));
        if(!_Waiting)
        {
            PopMessage();
        }
    }

    //Callbacks
    private void OnMessageEnd()
    {
        // Cleared first so that, if the queue is empty, the next push will display immediately.
        _Waiting = false;

        if(_MessageQueue.Count > 0)
        {
            PopMessage();
        }
    }
}
