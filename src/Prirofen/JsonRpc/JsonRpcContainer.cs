/*
 * Dispatches JSON payloads to typed handlers by a type string. AddHandler wraps each Action<T> in
 * a JsonRpcContainer that parses the JSON into T with LitJson before calling it.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Prirofen.JsonRpc
{
	public class JsonRpcContainer<T> : IJsonRpcContainer
	{
		public Action<T> action;
		public JsonRpcContainer(Action<T> action)
		{
			this.action = action;
		}

		public void Invoke(string data)
		{
			T obj = JsonMapper.ToObject<T>(data);
			action(obj);
		}
	}


    public class JsonRpcManager
	{
        Dictionary<string, IJsonRpcContainer> containers = new Dictionary<string, IJsonRpcContainer>();

        public JsonRpcManager()
        {
        }

		public void AddHandler<T>(string type, Action<T> action)
		{
			 var container = new JsonRpcContainer<T>(action);
			// Indexer assignment, so a second handler for the same type replaces the first.
			containers[type] = container;
		}

		public void Invoke(string type, string data)
		{
			Debug.LogFormat("JsonRpc[{0}][{1}]", type,data);
			IJsonRpcContainer container; 
			// Types with no handler are logged above and otherwise ignored.
			if(containers.TryGetValue(type, out container))
			{
				container.Invoke(data);
			}
			else
			{
			}
		}
	}
}
