// Stand-in for UniTask (Cysharp.Threading.Tasks): async return types that run on the engine's frame loop.
// Delay and NextFrame count the loop's virtual time; an exception thrown in a UniTask method is logged.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    public enum PlayerLoopTiming
    {
        Update
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        internal readonly Task task;

        internal UniTask(Task task)
        {
            this.task = task;
        }

        public Awaiter GetAwaiter()
        {
            return new Awaiter(task ?? Task.CompletedTask);
        }

        /// <summary>
        /// ignoreTimeScale is dropped here; in UniTask, true makes the delay count unscaled time.
        /// </summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false)
        {
            return new UniTask(Engine.Delay(millisecondsDelay / 1000.0));
        }

        /// <summary>
        /// delayTiming is ignored as well as ignoreTimeScale.
        /// </summary>
        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update)
        {
            return new UniTask(Engine.Delay(delayTimeSpan.TotalSeconds));
        }

        public static UniTask NextFrame()
        {
            return new UniTask(Engine.NextFrame());
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly TaskAwaiter awaiter;

            internal Awaiter(Task task)
            {
                awaiter = task.GetAwaiter();
            }

            public bool IsCompleted => awaiter.IsCompleted;

            public void GetResult()
            {
                awaiter.GetResult();
            }

            public void OnCompleted(Action continuation)
            {
                awaiter.OnCompleted(continuation);
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                awaiter.UnsafeOnCompleted(continuation);
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        internal readonly Task<T> task;

        internal UniTask(Task<T> task)
        {
            this.task = task;
        }

        /// <summary>
        /// A default UniTask&lt;T&gt; has no task, so awaiting it throws a NullReferenceException
        /// here, whereas UniTask treats it as completed with default(T).
        /// </summary>
        public Awaiter GetAwaiter()
        {
            return new Awaiter(task);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly TaskAwaiter<T> awaiter;

            internal Awaiter(Task<T> task)
            {
                awaiter = task.GetAwaiter();
            }

            public bool IsCompleted => awaiter.IsCompleted;

            public T GetResult()
            {
                return awaiter.GetResult();
            }

            public void OnCompleted(Action continuation)
            {
                awaiter.OnCompleted(continuation);
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                awaiter.UnsafeOnCompleted(continuation);
            }
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        private AsyncTaskMethodBuilder builder;

        public static AsyncUniTaskMethodBuilder Create()
        {
            return new AsyncUniTaskMethodBuilder { builder = AsyncTaskMethodBuilder.Create() };
        }

        public UniTask Task => new UniTask(builder.Task);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            builder.Start(ref stateMachine);
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
            builder.SetStateMachine(stateMachine);
        }

        public void SetResult()
        {
            builder.SetResult();
        }

        /// <summary>
        /// Logs every exception as it is stored, even one that the awaiting caller goes on to
        /// catch; UniTask only keeps it in the task for the awaiter.
        /// </summary>
        public void SetException(Exception exception)
        {
            Debug.LogException(exception);
            builder.SetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            builder.AwaitOnCompleted(ref awaiter, ref stateMachine);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
        }
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        private AsyncTaskMethodBuilder<T> builder;

        public static AsyncUniTaskMethodBuilder<T> Create()
        {
            return new AsyncUniTaskMethodBuilder<T> { builder = AsyncTaskMethodBuilder<T>.Create() };
        }

        public UniTask<T> Task => new UniTask<T>(builder.Task);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            builder.Start(ref stateMachine);
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
            builder.SetStateMachine(stateMachine);
        }

        public void SetResult(T result)
        {
            builder.SetResult(result);
        }

        public void SetException(Exception exception)
        {
            Debug.LogException(exception);
            builder.SetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            builder.AwaitOnCompleted(ref awaiter, ref stateMachine);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
        }
    }
}
