using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

public class MapCamera : MonoBehaviour
{
    protected virtual void Awake()
    {
        throw new System.NotImplementedException();
    }
    public bool CanMove { get; set; }
    public Camera GetCamera { get; set; }
    public virtual void Move(Vector2 deltaPosition)
    {
        throw new System.NotImplementedException();
    }
    public void MoveWithMomentum(float speed)
    {
        throw new System.NotImplementedException();
    }
    public void SetOrthoSize()
    {
        throw new System.NotImplementedException();
    }
    public void StopMomentum()
    {
        throw new System.NotImplementedException();
    }
}
