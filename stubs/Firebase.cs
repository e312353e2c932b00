// Stand-in for Firebase for Unity (Firebase, Firebase.Analytics): no analytics service is reached;
// the dependency check succeeds at once and each logged event is kept and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public readonly string name;
        public readonly object value;

        public Parameter(string name, long value) { this.name = name; this.value = value; }
        public Parameter(string name, string value) { this.name = name; this.value = value; }

        public override string ToString() => name + "=" + value;
    }

    public static class FirebaseAnalytics
    {
        public const string EventPostScore = "post_score";
        public const string ParameterScore = "score";
        public const string ParameterCharacter = "character";

        /// <summary>Every event logged in this process, with its parameters.</summary>
        public static readonly List<(string name, Parameter[] parameters)> events = new List<(string, Parameter[])>();

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            events.Add((name, parameters));
            Console.WriteLine($"[analytics] {name} {string.Join(" ", parameters.Select(p => p.ToString()))}");
        }
    }
}
