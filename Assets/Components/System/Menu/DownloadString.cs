/*
 * Fetches the text at a URL in a coroutine that TaskManager runs, and reports the result through
 * two observables: WhenComplete gets the text, and WhenFail fires when it is empty. The subjects
 * never complete, so each StartDownload call can emit again, and subscribers must attach before
 * calling it because a Subject does not replay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace Assets.Components.System.Menu
{
    internal class DownloadString
    {
        private readonly ISubject<string> _whenComplete = new Subject<string>();
        private readonly ISubject<Unit> _whenFail = new Subject<Unit>();

        public IObservable<string> WhenComplete { get { return this._whenComplete; } }
        public IObservable<Unit> WhenFail { get { return this._whenFail; } }

        public void StartDownload(string url)
        {
            TaskManager.TaskState dlTask = TaskManager.CreateTask(Routine(url));

            dlTask.Start();
        }

        IEnumerator Routine(string url)
        {
            WWW download = new WWW(url);

            yield return download;

            string latest = download.text;

            // The only check is whether the text is null or empty.
            if (!string.IsNullOrEmpty(latest))
            {
                this._whenComplete.OnNext(latest);
            }
            else
            {
                this._whenFail.OnNext(Unit.Default);
            }
        }
    }
}
