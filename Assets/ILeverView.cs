/*
 * A lever's object and usable item view, exposing the IInputReceiver that takes its input.
 */
using UnityEngine;

public interface ILeverView
    : IObjectView, IUsableItemView
{
    IInputReceiver InputReceiver { get; }
}
