using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : UI.MaskableGraphic
    {
    }
}
