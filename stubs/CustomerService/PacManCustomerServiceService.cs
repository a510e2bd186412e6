using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.ServerService;
using Utils;

namespace QuameVio.PacPop
{
    public class PacManCustomerServiceService : MonoBehaviour
    {
        public void ShowEula()
        {
            throw new System.NotImplementedException();
        }
        public void ShowPrivacyPolicy()
        {
            throw new System.NotImplementedException();
        }
    }
}
