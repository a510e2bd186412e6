// Stand-in for FullInspector's serializers: the Json.NET one hands on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace FullInspector
{
	public abstract class BaseSerializer
	{
		public abstract object Deserialize(Type storageType, string content);
	}

	public class JsonNetSerializer : BaseSerializer
	{
		public override object Deserialize(Type storageType, string content)
		{
			// Lists the object's constructor filled are replaced by the stored ones, not added to.
			return JsonConvert.DeserializeObject(content, storageType, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
		}
	}
}
