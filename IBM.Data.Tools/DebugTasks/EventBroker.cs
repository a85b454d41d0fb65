/*
 * Single shared broker that keeps registered session factories and sessions and passes
 * session-added and session-removed notifications to subscribed listeners. Listeners join through
 * Subscribe, which chains their OnSessionAdded and OnSessionRemoved methods. Sessions call
 * AddSession from their constructor and RemoveSession when they report a code. Each notification
 * runs the chain in subscription order, with the broker as sender, and stops at the first handler
 * that returns false. The private constructor leaves GetInstance and GetOrCreateInstance as the
 * only ways to get the broker.
 */
namespace IBM.Data.Tools.DebugTasks
{
    using System;
    using System.Collections;

    public class EventBroker
    {
        private ArrayList listeners; // list of listeners
        private ArrayList factories; // registered session factories
        private ArrayList sessions; // sessions

        public delegate bool SessionAddedHandler(Object sender, SessionEventArgs e);

        public delegate bool SessionRemovedHandler(Object sender, SessionEventArgs e);

        private SessionAddedHandler sessionAdded;
        private SessionRemovedHandler sessionRemoved;
        /// <summary>
        /// Created lazily by the first GetInstance or GetOrCreateInstance call and kept for the
        /// rest of the process.
        /// </summary>
        private static EventBroker instance = null; // this class is a singleton

        // Event add / remove functions

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void AddSessionAddedHandler(SessionAddedHandler handler)
        {
            // Synchronized serializes these add and remove calls on the broker instance; Subscribe
            // and Unsubscribe go through the Get and Set methods instead.
            sessionAdded = (SessionAddedHandler)System.Delegate.Combine(this.sessionAdded, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void RemoveSessionAddedHandler(SessionAddedHandler handler)
        {
            sessionAdded = (SessionAddedHandler)System.Delegate.Remove(sessionAdded, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void AddSessionRemovedHandler(SessionRemovedHandler handler)
        {
            sessionRemoved = (SessionRemovedHandler)System.Delegate.Combine(this.sessionRemoved, handler);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        protected void RemoveSessionRemovedHandler(SessionRemovedHandler handler)
        {
            sessionRemoved = (SessionRemovedHandler)System.Delegate.Remove(sessionRemoved, handler);
        }

        public SessionAddedHandler GetSessionAddedHandler()
        {
            return sessionAdded;
        }

        /// <summary>
        /// Replaces the whole chain, dropping every subscriber's added handler; null clears it.
        /// </summary>
        public void SetSessionAddedHandler(SessionAddedHandler handler)
        {
            sessionAdded = handler;
        }

        public SessionRemovedHandler GetSessionRemovedHandler()
        {
            return sessionRemoved;
        }

        public void SetSessionRemovedHandler(SessionRemovedHandler handler)
        {
            sessionRemoved = handler;
        }

        // -------------------------------- constructor ----------------------------------

        private EventBroker(DebugListener listener)
        {
            listeners = new ArrayList();
            factories = new ArrayList();
            sessions = new ArrayList();

            if (listener != null)
            {
                // The listener is chained as a subscriber only and is not stored in listeners.
                this.Subscribe(listener);
            }
        }

        // -------------------------------------- Singleton --------------------------------------

        public static EventBroker GetInstance()
        {
            if (instance == null)
            {
                instance = new EventBroker(null);
            }

            return instance;
        }

        /// <summary>
        /// The listener is used only when this call creates the broker. If the instance already
        /// exists, for example after an earlier GetInstance call, the listener is ignored and not
        /// subscribed.
        /// </summary>
        public static EventBroker GetOrCreateInstance(NullListener listener)
        {
            if (instance == null)
            {
                instance = new EventBroker(listener);
            }

            return instance;
        }

        // -------------------------------------- mgmt of subscribers ------------------------------------

        public void Subscribe(DebugListener listener)
        {
            if (listener != null)
            {
                // Subscribing the same listener twice adds its handlers twice, so it is notified
                // twice per event.
                SetSessionAddedHandler((SessionAddedHandler)System.Delegate.Combine(this.GetSessionAddedHandler(), new SessionAddedHandler(listener.OnSessionAdded)));
                this.SetSessionRemovedHandler((SessionRemovedHandler)System.Delegate.Combine(this.GetSessionRemovedHandler(), new SessionRemovedHandler(listener.OnSessionRemoved)));
            }
        }

        public void Unsubscribe(DebugListener listener)
        {
            listeners.Remove(listener);

            if (listener != null)
            {
                // A new delegate over the same listener and method compares equal to the chained
                // one, so Remove finds it. Only the last occurrence is removed, so a listener
                // subscribed twice needs two calls.
                SetSessionAddedHandler((SessionAddedHandler)System.Delegate.Remove(this.GetSessionAddedHandler(), new SessionAddedHandler(listener.OnSessionAdded)));
                this.SetSessionRemovedHandler((SessionRemovedHandler)System.Delegate.Remove(this.GetSessionRemovedHandler(), new SessionRemovedHandler(listener.OnSessionRemoved)));
            }
        }

        // ----------------------------------------Registering factories ---------------------------

        public void RegisterFactory(SessionFactory factory)
        {
            // Duplicates are allowed; UnregisterFactory removes only the first matching entry.
            factories.Add(factory);
        }

        public void UnregisterFactory(SessionFactory factory)
        {
            factories.Remove(factory);
        }

        // get a factory with a certain id
        public SessionFactory FindFactory(int port)
        {
            // Linear scan in registration order that stops at the first factory whose port
            // matches. With ports 5, 7 and 7 registered, a search for 7 returns the first such
            // factory and a search for 9 returns null.
            SessionFactory found = null;

            System.Collections.IEnumerator enumerator = factories.GetEnumerator();

            while (found == null && enumerator.MoveNext())
            {
                SessionFactory candidate = (SessionFactory)enumerator.Current;

                if (candidate.GetPort() == port)
                {
                    found = candidate;
                }
            }

            return found;
        }

        // ------------------------- session mgmt ---------------------------
        public void AddSession(DebugSession session)
        {
            // Appends before notifying; adding the same session again lists it twice and notifies
            // again.
            sessions.Add(session);
            SessionEventArgs args = new SessionEventArgs(session);
            this.OnSessionAdded(args);
        }

        public bool RemoveSession(DebugSession session)
        {
            // assume success at this time
            bool result = true;

            sessions.Remove(session);

            SessionEventArgs args = new SessionEventArgs(session);

            this.OnSessionRemoved(args);

            // result is never changed, so this returns true in every case.
            return result;
        }

        // --------------------- all of the notifications ------------------------------

        public virtual void OnSessionAdded(SessionEventArgs args)
        {
            if (this.GetSessionAddedHandler() != null)
            {
                // Handlers receive the broker as sender and the session in args. The chain is
                // snapshotted, so changes made during the loop apply from the next event on.
                Delegate[] handlers = this.GetSessionAddedHandler().GetInvocationList();

                for (int index = 0; index < handlers.Length; index++)
                {
                    bool proceed = false;

                    Object[] arguments = new Object[2];

                    arguments[0] = this;
                    arguments[1] = args;

                    proceed = (bool)((SessionAddedHandler)handlers[index]).DynamicInvoke(arguments);

                    // A false return skips the remaining subscribers. An exception, wrapped in
                    // TargetInvocationException, also ends the loop and reaches AddSession's
                    // caller, which for a new session is its constructor.
                    if (!proceed)
                    {
                        break;
                    }
                }
            }
        }

        public virtual void OnSessionRemoved(SessionEventArgs args)
        {
            if (this.GetSessionRemovedHandler() != null)
            {
                // Same order and stop-on-false rule as OnSessionAdded, applied to the removed
                // chain.
                Delegate[] handlers = this.GetSessionRemovedHandler().GetInvocationList();

                for (int index = 0; index < handlers.Length; index++)
                {
                    bool proceed = false;

                    Object[] arguments = new Object[2];

                    arguments[0] = this;
                    arguments[1] = args;

                    proceed = (bool)((SessionRemovedHandler)handlers[index]).DynamicInvoke(arguments);

                    if (!proceed)
                    {
                        break;
                    }
                }
            }
        }
    }
}
