// Stands in for UniRx (Reactive Extensions for Unity): the uGUI bridge the game calls.
using System;
using UnityEngine.UI;

namespace UniRx
{
    public static class UnityUIComponentExtensions
    {
        /// <summary>
        /// A stream that gets one Unit for each click of the button.
        /// </summary>
        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            var clicks = new Subject<Unit>();
            button.onClick.AddListener(() => clicks.OnNext(Unit.Default));
            return clicks;
        }
    }
}
