// Stand-in for the Flurry analytics Unity plugin (IAnalytics, Flurry, MonoSingleton<T>): each call is written as a line to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (!instance) instance = FindObjectOfType<T>();
            if (!instance) instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

namespace Analytics
{
    // LogLevel, UserGender and EventRecordStatus are declared in the game's own project, out of this library's reach.
    public interface IAnalytics
    {
        void SetLogLevel(Enum level);
        void StartSession(string iOSApiKey, string androidApiKey);
        void LogUserID(string userId);
        void LogUserGender(Enum gender);
        void LogUserAge(int age);
        void LogEvent(string eventName);
        void LogEvent(string eventName, Dictionary<string, string> parameters);
    }

    public sealed class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        static void Write(string line) { Console.WriteLine("Flurry: " + line); }

        public void SetLogLevel(Enum level) { Write("log level " + level); }
        /// <summary>
        /// Only the Android key is written here, and the iOS key is ignored.
        /// </summary>
        public void StartSession(string iOSApiKey, string androidApiKey) { Write("session started, key " + androidApiKey); }
        public void LogUserID(string userId) { Write("user id " + userId); }
        public void LogUserGender(Enum gender) { Write("user gender " + gender); }
        public void LogUserAge(int age) { Write("user age " + age); }
        public void LogEvent(string eventName) { Write("event " + eventName); }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Write("event " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
        }
    }
}
