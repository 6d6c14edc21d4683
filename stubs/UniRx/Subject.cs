// Stands in for UniRx (Reactive Extensions for Unity): only the members the game calls.
// Observables are System.IObservable<T>, as UniRx itself uses on .NET 4.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public interface ISubject<T> : IObserver<T>, IObservable<T>
    {
    }

    /// <summary>
    /// Hands every OnNext to the observers subscribed at that moment, in the order they subscribed.
    /// </summary>
    public class Subject<T> : ISubject<T>
    {
        readonly List<IObserver<T>> _observers = new List<IObserver<T>>();
        bool _isStopped;

        public void OnNext(T value)
        {
            if (_isStopped) return;
            foreach (var observer in _observers.ToArray())
            {
                observer.OnNext(value);
            }
        }

        public void OnError(Exception error)
        {
            if (_isStopped) return;
            _isStopped = true;
            foreach (var observer in _observers.ToArray())
            {
                observer.OnError(error);
            }
            _observers.Clear();
        }

        public void OnCompleted()
        {
            if (_isStopped) return;
            _isStopped = true;
            foreach (var observer in _observers.ToArray())
            {
                observer.OnCompleted();
            }
            _observers.Clear();
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (_isStopped)
            {
                // A subscriber that arrives after OnError gets OnCompleted here, not the error;
                // UniRx's Subject keeps the error and passes it to late subscribers.
                observer.OnCompleted();
                return new Subscription(null, null);
            }
            _observers.Add(observer);
            return new Subscription(this, observer);
        }

        sealed class Subscription : IDisposable
        {
            Subject<T> _subject;
            IObserver<T> _observer;

            public Subscription(Subject<T> subject, IObserver<T> observer)
            {
                _subject = subject;
                _observer = observer;
            }

            public void Dispose()
            {
                if (_subject == null) return;
                _subject._observers.Remove(_observer);
                _subject = null;
                _observer = null;
            }
        }
    }

    public struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Default = new Unit();

        public bool Equals(Unit other) { return true; }
        public override bool Equals(object obj) { return obj is Unit; }
        public override int GetHashCode() { return 0; }
        public override string ToString() { return "()"; }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }

        sealed class ActionObserver<T> : IObserver<T>
        {
            readonly Action<T> _onNext;

            public ActionObserver(Action<T> onNext) { _onNext = onNext; }

            public void OnNext(T value) { _onNext(value); }
            public void OnError(Exception error) { throw error; }
            public void OnCompleted() { }
        }
    }
}
