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
            throw new System.NotImplementedException();
        }
    }
}
