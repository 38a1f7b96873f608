// Stand-in for the SmartFoxServer 2X client API (Sfs2X): connects only to the in-process game server
// (GameServer) on this machine; requests go to it and its answers come back as events on ProcessEvents.
using System;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Requests;

namespace Sfs2X
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class SmartFox
    {
        private readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
        private readonly Queue<BaseEvent> events = new Queue<BaseEvent>();

        public bool IsConnected { get; private set; }

        public void AddEventListener(string type, EventListenerDelegate listener)
        {
            EventListenerDelegate old;
            listeners.TryGetValue(type, out old);
            listeners[type] = old + listener;
        }

        public void Connect(string host, int port)
        {
            Console.WriteLine("[SmartFox] connect " + host + ":" + port);
            // No socket is opened: success depends only on Accepts, and the answer arrives through
            // ProcessEvents.
            IsConnected = GameServer.Accepts(host, port);
            Dispatch(SFSEvent.CONNECTION, "success", IsConnected);
        }

        public void Send(IRequest request)
        {
            if (IsConnected) GameServer.Handle(this, request);
        }

        public void Disconnect()
        {
            if (!IsConnected) return;
            IsConnected = false;
            GameServer.Leave(this);
            Dispatch(SFSEvent.CONNECTION_LOST, "reason", "manual");
        }

        /// <summary>Runs the server's clock and hands the queued events to their listeners.</summary>
        public void ProcessEvents()
        {
            // Unlike the real client, this call also drives the server's rooms, so they advance
            // only while it is called.
            GameServer.Tick();
            while (events.Count > 0)
            {
                BaseEvent evt = events.Dequeue();
                EventListenerDelegate listener;
                if (listeners.TryGetValue(evt.Type, out listener) && listener != null) listener(evt);
            }
        }

        internal void Dispatch(string type, params object[] pairs)
        {
            BaseEvent evt = new BaseEvent(type);
            for (int i = 0; i < pairs.Length; i += 2) evt.Params[(string)pairs[i]] = pairs[i + 1];
            events.Enqueue(evt);
        }
    }
}

namespace Sfs2X.Core
{
    public class BaseEvent
    {
        public string Type { get; private set; }
        public Dictionary<string, object> Params { get; private set; }

        public BaseEvent(string type)
        {
            Type = type;
            Params = new Dictionary<string, object>();
        }
    }

    public static class SFSEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string EXTENSION_RESPONSE = "extensionResponse";
    }
}
