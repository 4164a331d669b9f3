/*
 * A process-wide publish/subscribe hub. Handlers are combined per MessageID into one multicast
 * delegate, and Send runs every handler registered for that ID synchronously, in subscription
 * order, passing sender and data through unchanged. Clear drops every subscription at once.
 */
using System.Collections.Generic;

public class MessageManager
{
    public delegate void MessageDelegate(object sender, object data);
    private Dictionary<MessageID, MessageDelegate> _eventDic = new Dictionary<MessageID, MessageDelegate>();
    public static MessageManager Instance = new MessageManager();

    public MessageManager() { }

    public void Subscribe(MessageID msgId, MessageDelegate regEventFunc)
    {
        if (_eventDic.ContainsKey(msgId))
        {
            _eventDic[msgId] += regEventFunc;
        }
        else
        {
            _eventDic.Add(msgId, regEventFunc);
        }
    }

    public void Unsubscribe(MessageID msgId, MessageDelegate regEventFunc)
    {
        if (_eventDic.ContainsKey(msgId))
        {
            // Removing the last handler leaves the key mapped to null instead of deleting it,
            // which is why Send checks for null before invoking.
            _eventDic[msgId] -= regEventFunc;
        }
    }

    public void Send(MessageID message, object sender = null, object args = null)
    {
        MessageDelegate del = null;
        if (_eventDic.TryGetValue(message, out del))
        {
            if (del != null)
                del(sender, args);
        }
    } 
    
    public void Clear()
    {
        _eventDic.Clear();
    }

}
