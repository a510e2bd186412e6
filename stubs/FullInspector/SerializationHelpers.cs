// Stands in for the FullInspector serialization plug-in: hands on to Newtonsoft.Json.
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
            // Lists and objects the type builds itself are replaced by the content's, not added to.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(content, new Newtonsoft.Json.JsonSerializerSettings
            {
                ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace
            });
        }
    }
}
