/*
 * Creates souls and links their visibility to the game's points of interest, keeping each soul's
 * subscriptions in _soulSubs until that soul reports removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

internal class SoulManager : ISoulManager
{
    readonly Dictionary<ISoulController, List<IDisposable>> _soulSubs =
        new Dictionary<ISoulController, List<IDisposable>>();

    public ISoulController Create(int id, IVisualOptionModel visualOption)
    {
        var s = new SoulController(id, new ControlsInputReceiver(), visualOption);

        var disposeList = new List<IDisposable>();
        disposeList.Add(s.WhenRemoved.Subscribe(HandleSoulRemoved));

        // A visible soul becomes a point of interest; when its view transform is missing, only a
        // log line is written and nothing is added.
        disposeList.Add(
            s.WhenVisible.Subscribe(
                soul =>
                {
                    if (soul != null)
                    {
                        if (soul.MyTransform != null)
                        {
                            GameManager.Instance.PoiController.AddPointOfInterest(
                                soul.MyTransform);
                        }
                        else
                        {
                            UnityEngine.Debug.Log("SoulView.MyTransform null - known bug, hoping will be ok for PAX Aus.");
                        }
                    }
                }));

        disposeList.Add(
            s.WhenHidden.Subscribe(
                soul => GameManager.Instance.PoiController.RemovePointOfInterest(
                    soul.MyTransform)));

        _soulSubs.Add(s, disposeList);

        return s;
    }

    /// <summary>
    /// Removes the point of interest, disposes each subscription held for the soul, including the
    /// one running this handler, and drops the entry so the dictionary no longer holds the soul.
    /// </summary>
    private void HandleSoulRemoved(ISoulController soul)
    {
        GameManager.Instance.PoiController.RemovePointOfInterest(soul.MyTransform);
        _soulSubs.Where(x => x.Key == soul)
            .ForEach(
                x =>
                {
                    x.Value.ForEach(y => y.Dispose());
                });
        _soulSubs.Remove(soul);
    }
}
