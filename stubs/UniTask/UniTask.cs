// Stand-in for UniTask (Cysharp.Threading.Tasks): async UniTask/UniTaskVoid methods, DelayFrame that
// resumes on the engine's frames (Update phase, from a hidden runner, no threads), and the token
// GetCancellationTokenOnDestroy gives.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// Only Update is defined here; UniTask's PlayerLoopTiming also has other player-loop phases
    /// such as FixedUpdate, PreLateUpdate and PostLateUpdate.
    /// </summary>
    public enum PlayerLoopTiming { Update }

    // The pending result of a UniTask; its continuation is invoked directly by whoever completes it.
    internal sealed class UniTaskSource
    {
        internal bool done;
        internal ExceptionDispatchInfo error;
        private Action continuation;
        internal Action moveNext;

        internal void SetResult() => Finish(null);
        internal void SetException(Exception e) => Finish(ExceptionDispatchInfo.Capture(e));

        private void Finish(ExceptionDispatchInfo e)
        {
            if (done) return;
            done = true; error = e;
            var c = continuation; continuation = null;
            c?.Invoke();
        }

        internal void OnCompleted(Action c) { if (done) c(); else continuation += c; }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        internal readonly UniTaskSource source;
        internal UniTask(UniTaskSource s) { source = s; }

        public Awaiter GetAwaiter() => new Awaiter(source);

        public static UniTask DelayFrame(int delayFrameCount, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default)
        {
            var s = new UniTaskSource();
            if (cancellationToken.IsCancellationRequested) s.SetException(new OperationCanceledException(cancellationToken));
            else UniTaskRunner.Add(Time.frameCount + Math.Max(delayFrameCount, 0), s, cancellationToken);
            return new UniTask(s);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly UniTaskSource source;
            internal Awaiter(UniTaskSource s) { source = s; }
            public bool IsCompleted => source == null || source.done;
            public void GetResult() => source?.error?.Throw();
            public void OnCompleted(Action continuation) => UnsafeOnCompleted(continuation);
            public void UnsafeOnCompleted(Action continuation)
            {
                if (source == null) continuation(); else source.OnCompleted(continuation);
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid { }

    public struct AsyncUniTaskMethodBuilder
    {
        private UniTaskSource source;
        public static AsyncUniTaskMethodBuilder Create() => new AsyncUniTaskMethodBuilder { source = new UniTaskSource() };
        public UniTask Task => new UniTask(source);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() => source.SetResult();
        public void SetException(Exception exception) => source.SetException(exception);
        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
            => awaiter.OnCompleted(Box(source, ref stateMachine));
        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
            => awaiter.UnsafeOnCompleted(Box(source, ref stateMachine));

        // The state machine is boxed once; the box's builder shares the same source, which keeps its MoveNext.
        internal static Action Box<TStateMachine>(UniTaskSource s, ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            if (s.moveNext == null) { IAsyncStateMachine box = stateMachine; s.moveNext = box.MoveNext; }
            return s.moveNext;
        }
    }

    public struct AsyncUniTaskVoidMethodBuilder
    {
        private UniTaskSource source;
        public static AsyncUniTaskVoidMethodBuilder Create() => new AsyncUniTaskVoidMethodBuilder { source = new UniTaskSource() };
        public UniTaskVoid Task => default;
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() { }
        // Unobserved: a cancellation ends the method quietly, any other error is logged (UniTask's default).
        public void SetException(Exception exception)
        {
            if (!(exception is OperationCanceledException)) Debug.LogError(exception.ToString());
        }
        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
            => awaiter.OnCompleted(AsyncUniTaskMethodBuilder.Box(source, ref stateMachine));
        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
            => awaiter.UnsafeOnCompleted(AsyncUniTaskMethodBuilder.Box(source, ref stateMachine));
    }

    // Hidden runner on a DontDestroyOnLoad object: completes due DelayFrames in its Update.
    internal sealed class UniTaskRunner : MonoBehaviour
    {
        private static UniTaskRunner runner;
        private static List<(int due, UniTaskSource s, CancellationToken ct)> pending = new List<(int, UniTaskSource, CancellationToken)>();

        internal static void Add(int due, UniTaskSource s, CancellationToken ct)
        {
            if (runner == null)
            {
                pending.Clear();
                var go = new GameObject("[UniTask]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<UniTaskRunner>();
            }
            pending.Add((due, s, ct));
        }

        private void Update()
        {
            var now = pending;
            pending = new List<(int, UniTaskSource, CancellationToken)>();
            int frame = Time.frameCount, i = 0;
            try
            {
                for (; i < now.Count; i++)
                {
                    var (due, s, ct) = now[i];
                    if (ct.IsCancellationRequested) s.SetException(new OperationCanceledException(ct));
                    else if (frame >= due) s.SetResult();
                    else pending.Add(now[i]);
                }
            }
            finally { for (i++; i < now.Count; i++) pending.Add(now[i]); }
        }
    }

    // Cancels its token when its GameObject is destroyed.
    internal sealed class AsyncDestroyTrigger : MonoBehaviour
    {
        internal readonly CancellationTokenSource cts = new CancellationTokenSource();
        private void OnDestroy() => cts.Cancel();
    }

    public static class UniTaskCancellationExtensions
    {
        public static CancellationToken GetCancellationTokenOnDestroy(this Component component)
        {
            if (component == null) return new CancellationToken(true);
            var t = component.GetComponent<AsyncDestroyTrigger>() ?? component.gameObject.AddComponent<AsyncDestroyTrigger>();
            return t.cts.Token;
        }
    }
}
