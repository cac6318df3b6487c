/*
 * Tracks requests that are waiting for a reply. Callers add PackageGroups to PackageCmdList.
 * Incoming messages go through AddReponse, which matches the json "id" tag against each request's
 * Id. Meanwhile a background thread, started by the constructor, polls every 10 ms for groups
 * whose timer has expired. Both paths remove the group under the list's SyncRoot before calling
 * back, so a group taken by one path is no longer found by the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarreRia.Core.Utility;

namespace GarreRia.Core.Packages
{
    /// <summary>
    /// 等待响应的请求：按消息id匹配响应，由后台线程检查超时。
    /// </summary>
    class PackageManage
    {
        private readonly SynchronizedCollection<PackageGroup> _packageCmdList;
        /// <summary>
        /// The timeout thread polls this flag; once it is false, the loop ends after its current
        /// round and is not restarted.
        /// </summary>
        private bool _bValid = true;

        public PackageManage()
        {
            _packageCmdList = new SynchronizedCollection<PackageGroup>();
            InitPackageThread();
        }

        /// <summary>
        /// 等待响应的请求列表。
        /// </summary>
        public SynchronizedCollection<PackageGroup> PackageCmdList
        {
            get => _packageCmdList;
        }

        /// <summary>
        /// 收到的消息若与某个请求的id相同，则移出该请求并以true回调，返回true；否则返回false（主动推送）。
        /// </summary>
        public bool AddReponse(string msg)
        {
            string id;
            try
            {
                // A parse failure, a missing id or a non-string id all make the message count as a
                // push rather than a reply.
                id = new JsonTagPaser(msg).GetTag("id") as string;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }

            if (id == null)
            {
                return false;
            }

            PackageGroup packageGroup;
            lock (_packageCmdList.SyncRoot)
            {
                // With duplicate ids, only the first matching request is answered and the others
                // stay until they time out. Requests whose Pack is null never match.
                packageGroup = _packageCmdList.FirstOrDefault(item => item.RequestPack.Pack != null && item.RequestPack.Pack.Id == id);
                if (packageGroup == null)
                {
                    return false;
                }

                _packageCmdList.Remove(packageGroup);
            }

            // The callback is raised outside the lock, so a slow callback does not hold up the
            // timeout thread or other replies.
            Raise(packageGroup, true, new ReponsePackage { ResponseMsg = msg });
            return true;
        }

        /// <summary>
        /// 只清除标志，超时线程在下一轮结束。
        /// </summary>
        public void StopPackageThread()
        {
            _bValid = false;
        }

        private void InitPackageThread()
        {
            // The thread is a background thread, so it does not keep the process alive at exit.
            var thread = new System.Threading.Thread(ThreadTimeOut)
            {
                IsBackground = true
            };
            thread.Start();
        }

        private void ThreadTimeOut()
        {
            while (_bValid)
            {
                System.Threading.Thread.Sleep(10);

                List<PackageGroup> timeOutList;
                lock (_packageCmdList.SyncRoot)
                {
                    // Expired groups are collected and removed in one locked step, then raised
                    // after the lock is released.
                    timeOutList = _packageCmdList.Where(item => item.TimeOut.IsTimeOut()).ToList();
                    foreach (var item in timeOutList)
                    {
                        _packageCmdList.Remove(item);
                    }
                }

                foreach (var item in timeOutList)
                {
                    Raise(item, false, null);
                }
            }
        }

        /// <summary>
        /// Callback exceptions are caught here, so one failing handler neither stops the timeout
        /// loop nor reaches the caller of AddReponse.
        /// </summary>
        private static void Raise(PackageGroup packageGroup, bool bResp, ReponsePackage respPack)
        {
            try
            {
                packageGroup.RaiseResponse(bResp, respPack);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
