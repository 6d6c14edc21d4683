/*
 * Recycles poolable objects. GetObj reuses an idle object from a stack or builds a new one through
 * the factory, and an object's delete request returns it to the stack. ActiveObjects lists the
 * objects handed out and not yet returned, in hand-out order. Idle objects sit under a container
 * whose name shows how many there are.
 */
using UnityEngine;
using UniRx;
using System;
using System.Collections.Generic;

namespace Assets.Components.System.Pool {

    internal class PoolableGameObjectsPool<T> {

        public PoolableGameObjectsPool(string poolName, string itemName, Func<string, IPoolableObject> createNewObj, Transform containerParent) {
            _createNewObj = createNewObj;
            _poolNameBase = poolName + "_";
            _itemName = itemName + "_";
            // The container starts named poolName_0 because no object is idle yet.
            _container = new GameObject(_poolNameBase + 0).transform;
            _container.parent = containerParent;
            ActiveObjects = new List<IPoolableObject>();
        }

        public List<IPoolableObject> ActiveObjects { get; private set; }

        private readonly Func<string, IPoolableObject> _createNewObj;
        private readonly Stack<IPoolableObject> _stack = new Stack<IPoolableObject>();
        private readonly Transform _container;
        private readonly string _poolNameBase;
        private readonly string _itemName;
        private IPoolableObject _tempNewPoolableObj;
        private int _totalCreated;

        public T GetObj() {
            if (_stack.Count > 0) {
                // A reused object comes back as ReturnObjToPool left it: inactive and parented
                // under the container.
                _tempNewPoolableObj = _stack.Pop();
                ActiveObjects.Add(_tempNewPoolableObj);
                _container.name = _poolNameBase + _stack.Count;
                return (T)_tempNewPoolableObj;
            }

            _tempNewPoolableObj = _createNewObj(_itemName + _totalCreated);
            // Each object is subscribed once, when it is created, so every later reuse relies on
            // that same subscription.
            _tempNewPoolableObj.WhenRequestsDelete.Subscribe(ReturnObjToPool);

            _totalCreated++;
            ActiveObjects.Add(_tempNewPoolableObj);
            return (T)_tempNewPoolableObj;
        }

        private void ReturnObjToPool(IPoolableObject obj) {
            _stack.Push(obj);
            ActiveObjects.Remove(obj);
            obj.SetParent(_container);
            obj.SetActive(false);
            _container.name = _poolNameBase + _stack.Count;
        }
    }
}
