// Stand-in for the GameSparks client's core classes (GSData, GSObject, GSRequestData, the typed
// request and response bases, GSEnumerable), written from the game's calls. Requests go to the
// stand-in for the game's server in GameServer.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameSparks.Core
{
    /// <summary>A JSON document: strings, numbers, booleans, nested GSData and lists.</summary>
    public class GSData
    {
        protected readonly Dictionary<string, object> data;

        public GSData() : this(new Dictionary<string, object>()) { }

        public GSData(IDictionary<string, object> data) { this.data = new Dictionary<string, object>(data); }

        /// <summary>Not GameSparks API: reads a document from JSON text, for runs that play the server.</summary>
        public static GSData FromJson(string json) { return new GSData((IDictionary<string, object>)Convert(JToken.Parse(json))); }

        static object Convert(JToken token)
        {
            switch (token)
            {
                case JObject o: return o.Properties().ToDictionary(p => p.Name, p => Convert(p.Value));
                case JArray a: return a.Select(Convert).ToList();
                case JValue v: return v.Value;
                default: return null;
            }
        }

        public IDictionary<string, object> BaseData { get { return data; } }

        public string JSON { get { return JsonConvert.SerializeObject(Plain(data)); } }

        static object Plain(object value)
        {
            switch (value)
            {
                case GSData d: return Plain(d.data);
                case IDictionary<string, object> d: return d.ToDictionary(p => p.Key, p => Plain(p.Value));
                case string s: return s;
                case IEnumerable e: return e.Cast<object>().Select(Plain).ToList();
                default: return value;
            }
        }

        public bool ContainsKey(string key) { return data.ContainsKey(key); }

        object Get(string key) { return data.TryGetValue(key, out object v) ? v : null; }

        public string GetString(string key)
        {
            object v = Get(key);
            return v is string s ? s : v is IConvertible c ? c.ToString(CultureInfo.InvariantCulture) : null;
        }

        public long? GetLong(string key)
        {
            object v = Get(key);
            return v is long || v is int || v is double || v is float ? System.Convert.ToInt64(v) : (long?)null;
        }

        public long? GetNumber(string key) { return GetLong(key); }

        public int? GetInt(string key) { return (int?)GetLong(key); }

        public bool? GetBoolean(string key) { return Get(key) as bool?; }

        public GSData GetGSData(string key) { return AsData(Get(key)); }

        static GSData AsData(object v)
        {
            return v as GSData ?? (v is IDictionary<string, object> d ? new GSData(d) : null);
        }

        public List<GSData> GetGSDataList(string key) { return (Get(key) as IEnumerable)?.Cast<object>().Select(AsData).ToList(); }

        public List<GSData> GetObjectList(string key) { return GetGSDataList(key); }

        public List<string> GetStringList(string key) { return (Get(key) as IEnumerable)?.Cast<object>().Select(o => o?.ToString()).ToList(); }
    }

    public class GSObject : GSData
    {
        public GSObject(IDictionary<string, object> data) : base(data) { }
    }

    /// <summary>The attributes of a request, added in order.</summary>
    public class GSRequestData : GSData
    {
        public GSRequestData AddString(string key, string value) { data[key] = value; return this; }

        public GSRequestData AddNumber(string key, long value) { data[key] = value; return this; }

        public GSRequestData AddNumber(string key, double value) { data[key] = value; return this; }

        public GSRequestData AddBoolean(string key, bool value) { data[key] = value; return this; }

        public GSRequestData AddObject(string key, GSData value) { data[key] = value; return this; }

        public GSRequestData AddStringList(string key, List<string> value) { data[key] = value; return this; }
    }

    public abstract class GSTypedRequest<TRequest, TResponse>
        where TRequest : GSTypedRequest<TRequest, TResponse>
        where TResponse : GSTypedResponse
    {
        protected readonly GSRequestData request = new GSRequestData();

        protected GSTypedRequest(string requestType)
        {
            request.AddString("@class", "." + requestType);
        }

        protected abstract GSTypedResponse BuildResponse(GSObject response);

        /// <summary>A durable request would be resent after a dropped connection; the stand-in never drops one.</summary>
        public TRequest SetDurable(bool durable)
        {
            return (TRequest)this;
        }

        /// <summary>The server answers through the callback on the next frame.</summary>
        public void Send(Action<TResponse> callback)
        {
            // Unlike the GameSparks client, which sends the request over its connection to the
            // GameSparks service, this stub gives it to GameServer, which answers it from a
            // handler that the run registered.
            GameServer.Receive(request, reply =>
            {
                if (callback != null) callback((TResponse)BuildResponse(reply));
            });
        }
    }

    public class GSTypedResponse
    {
        protected readonly GSData response;

        public GSTypedResponse(GSData response) { this.response = response ?? new GSData(); }

        public bool HasErrors { get { return response.ContainsKey("error"); } }

        public GSData ScriptData { get { return response.GetGSData("scriptData"); } }

        public string JSONString { get { return response.JSON; } }

        public IDictionary<string, object> JSONData { get { return response.BaseData; } }
    }

    /// <summary>Wraps each document of a list as it is walked.</summary>
    public class GSEnumerable<T> : IEnumerable<T>
    {
        readonly List<GSData> items;
        readonly Func<GSData, T> wrap;

        public GSEnumerable(List<GSData> items, Func<GSData, T> wrap)
        {
            this.items = items ?? new List<GSData>();
            this.wrap = wrap;
        }

        public IEnumerator<T> GetEnumerator() { return items.Select(wrap).GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
