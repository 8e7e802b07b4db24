using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityUtilities
{
    public static class Http
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// Downloads url through the system proxy; done runs on the main thread with the error, or
        /// with null and the body. A non-success status is an error.
        /// </summary>
        public static void DownloadStringAsync(string url, Action<Exception, string> done)
        {
            Initializer.Instance.StartCoroutine(Complete(Client.GetStringAsync(url), done));
        }

        private static IEnumerator Complete(Task<string> task, Action<Exception, string> done)
        {
            while (!task.IsCompleted)
            {
                yield return null;
            }
            if (task.Status == TaskStatus.RanToCompletion)
            {
                done(null, task.Result);
            }
            else
            {
                done(task.Exception != null ? task.Exception.GetBaseException() : new TaskCanceledException(task), null);
            }
        }
    }
}
