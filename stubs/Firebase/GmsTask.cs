// Stand-in for Android.Gms.Tasks.Task and its AsAsync extension (Google Play services): a finished Java task.
using Android.Runtime;

namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
        internal Task(Java.Lang.Object result)
        {
            Result = result;
        }

        internal Java.Lang.Object Result { get; }
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        public static System.Threading.Tasks.Task<TResult> AsAsync<TResult>(this Gms.Tasks.Task task) where TResult : class, IJavaObject
            => System.Threading.Tasks.Task.FromResult((TResult)(IJavaObject)task.Result);
    }
}
