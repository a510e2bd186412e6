// Stand-in for FullInspector's serialization helpers: deserialize content with the given serializer.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FullInspector
{
	public static class SerializationHelpers
	{
		public static T DeserializeFromContent<T, TSerializer>(string content) where TSerializer : BaseSerializer, new()
		{
			return (T)new TSerializer().Deserialize(typeof(T), content);
		}
	}
}
