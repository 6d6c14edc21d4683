/*
 * Unity loop hooks exposed as streams for fixed update, update, late update and start, plus
 * coroutine starting by routine or by name and destruction of GameObjects or components, for code
 * that holds only this interface.
 */
using UnityEngine;
using System.Collections;
using UniRx;

public interface IUnityEvents {
    IObservable<Unit> WhenFixedUpdate { get; }
    IObservable<Unit> WhenUpdate { get; }
    IObservable<Unit> WhenLateUpdate { get; }
    IObservable<Unit> WhenStart { get; }
    Coroutine StartCoroutine(IEnumerator routine);
    Coroutine StartCoroutine(string name, object value);
    void DestroyObj(GameObject obj);
    void DestroyObj(Component component);
}
