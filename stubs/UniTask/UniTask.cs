// Stand-in for UniTask (Cysharp.Threading.Tasks): single-threaded tasks that resume inside the engine frame step.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// This stub has only Update; UniTask's PlayerLoopTiming has many more, such as FixedUpdate and
    /// PreLateUpdate.
    /// </summary>
    public enum PlayerLoopTiming
    {
        Update
    }

    [AsyncMethodBuilder(typeof(UniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        private readonly UniTaskSource<bool> _source;

        internal UniTask(UniTaskSource<bool> source) => this._source = source;

        public static UniTask CompletedTask => default;

        public static UniTask<T> FromResult<T>(T value) => new UniTask<T>(value);

        /// <summary>
        /// Resumes on the next frame step; throws OperationCanceledException then if the token was cancelled.
        /// </summary>
        public static UniTask Yield(PlayerLoopTiming timing, CancellationToken cancellationToken)
        {
            var source = new UniTaskSource<bool>();
            EngineLoop.OnNextFrame(() =>
            {
                if (cancellationToken.IsCancellationRequested) source.SetException(new OperationCanceledException(cancellationToken));
                else source.SetResult(true);
            });
            return new UniTask(source);
        }

        public UniTaskSource<bool>.Awaiter GetAwaiter() => new UniTaskSource<bool>.Awaiter(this._source, default);

        /// <summary>
        /// Runs on without being awaited; an exception other than cancellation is logged.
        /// </summary>
        public void Forget()
        {
            var source = this._source;
            source?.OnCompleted(() =>
            {
                if (source.Error != null && !(source.Error is OperationCanceledException)) Debug.LogException(source.Error);
            });
        }
    }

    [AsyncMethodBuilder(typeof(UniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly UniTaskSource<T> _source;
        private readonly T _value;

        internal UniTask(UniTaskSource<T> source)
        {
            this._source = source;
            this._value = default;
        }

        public UniTask(T value)
        {
            this._source = null;
            this._value = value;
        }

        public UniTaskSource<T>.Awaiter GetAwaiter() => new UniTaskSource<T>.Awaiter(this._source, this._value);
    }

    /// <summary>
    /// The promise behind a pending task; continuations run at once when it completes.
    /// </summary>
    public sealed class UniTaskSource<T>
    {
        private Action _continuations;
        private T _result;

        internal bool IsCompleted { get; private set; }
        internal Exception Error { get; private set; }

        internal void SetResult(T result)
        {
            this._result = result;
            this.Complete();
        }

        internal void SetException(Exception error)
        {
            this.Error = error;
            this.Complete();
        }

        private void Complete()
        {
            this.IsCompleted = true;
            var continuations = this._continuations;
            this._continuations = null;
            continuations?.Invoke();
        }

        internal void OnCompleted(Action continuation)
        {
            if (this.IsCompleted) continuation();
            else this._continuations += continuation;
        }

        public readonly struct Awaiter : INotifyCompletion
        {
            private readonly UniTaskSource<T> _source;
            private readonly T _value;

            internal Awaiter(UniTaskSource<T> source, T value)
            {
                this._source = source;
                this._value = value;
            }

            public bool IsCompleted => this._source == null || this._source.IsCompleted;

            public T GetResult()
            {
                if (this._source == null) return this._value;
                if (this._source.Error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(this._source.Error);
                return this._source._result;
            }

            public void OnCompleted(Action continuation) => this._source.OnCompleted(continuation);
        }
    }

    public struct UniTaskMethodBuilder
    {
        private UniTaskMethodBuilder<bool> _core;

        public static UniTaskMethodBuilder Create() => default;
        public UniTask Task => new UniTask(this._core.Source);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() => this._core.SetResult(true);
        public void SetException(Exception exception) => this._core.SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine => this._core.AwaitOnCompleted(ref awaiter, ref stateMachine);

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => this._core.AwaitOnCompleted(ref awaiter, ref stateMachine);
    }

    public struct UniTaskMethodBuilder<T>
    {
        private T _result;
        private Action _moveNext;

        internal UniTaskSource<T> Source { get; private set; }

        public static UniTaskMethodBuilder<T> Create() => default;
        public UniTask<T> Task => this.Source != null ? new UniTask<T>(this.Source) : new UniTask<T>(this._result);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }

        public void SetResult(T result)
        {
            if (this.Source == null) this._result = result;
            else this.Source.SetResult(result);
        }

        public void SetException(Exception exception) => (this.Source ??= new UniTaskSource<T>()).SetException(exception);

        /// <summary>
        /// On the first await the state machine is moved into a runner, after the source is made,
        /// so the copy that resumes completes the same source.
        /// </summary>
        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            if (this._moveNext == null)
            {
                this.Source ??= new UniTaskSource<T>();
                var runner = new Runner<TStateMachine>();
                this._moveNext = runner.Run;
                runner.StateMachine = stateMachine;
            }
            awaiter.OnCompleted(this._moveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine => this.AwaitOnCompleted(ref awaiter, ref stateMachine);

        private sealed class Runner<TStateMachine> where TStateMachine : IAsyncStateMachine
        {
            public TStateMachine StateMachine;
            public void Run() => this.StateMachine.MoveNext();
        }
    }
}
