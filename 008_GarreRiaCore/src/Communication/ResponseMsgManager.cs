/*
 * Separates receiving from processing. The WebSocket client enqueues each incoming text under a
 * lock. A background STA thread polls the queue, sleeping 1 ms whenever it is empty. Each message
 * is offered first to the parent's package manager and, if that declines it, to the active-push
 * router. The thread loops until StopPackageThread clears the valid flag.
 */
using GarreRia.Core.Model;
using System.Collections.Generic;

namespace GarreRia.Core.Communication
{
    class ResponseMsgManager
    {
        public ResponseMsgManager(WebSocketClient parent)
        {
            _parent = parent;
            _respMsgQueue = new Queue<string>();
            InitPackageThread();
        }

        ~ResponseMsgManager()
        {
            StopPackageThread();
        }

        public void AddMsg(string msg)
        {
            lock (RespMsgQueue)
            {
                RespMsgQueue.Enqueue(msg);
            }
        }

        public void StopPackageThread()
        {
            _bValid = false;
        }

        private Queue<string> RespMsgQueue
        {
            get => _respMsgQueue;
        }

        private void InitPackageThread()
        {
            var thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ThreadMsg))
            {
                IsBackground = true
            };
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        private void ThreadMsg(object parameter)
        {
            while (_bValid)
            {
                // Count is read outside the lock. Only this thread dequeues, so a count seen as
                // non-zero still has an item when the lock is taken.
                if (_respMsgQueue.Count == 0)
                {
                    System.Threading.Thread.Sleep(1);
                    continue;
                }

                string data;
                lock (RespMsgQueue)
                {
                    data = RespMsgQueue.Dequeue();
                }

                if (data != null)
                {
                    ParseMessage(data);
                }
            }
        }

        private void ParseMessage(string msg)
        {
            if (_parent == null)
            {
                return;
            }

            // A false result from AddReponse sends the message on to push routing instead.
            var ret = _parent.PacketManager.AddReponse(msg);
            if (!ret)
            {
                _parent.ActivePushHandler(msg);
            }
        }

        private readonly WebSocketClient _parent;
        private readonly Queue<string> _respMsgQueue;
        private bool _bValid = true;
    }
}
