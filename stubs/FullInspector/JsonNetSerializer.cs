using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FullInspector
{
    public abstract class BaseSerializer
    {
    }

    public class JsonNetSerializer : BaseSerializer
    {
    }
}
