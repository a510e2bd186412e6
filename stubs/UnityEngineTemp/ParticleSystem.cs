using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public void Clear()
        {
            throw new System.NotImplementedException();
        }
        public bool isPlaying { get; set; }
        public void Play()
        {
            throw new System.NotImplementedException();
        }
        public void Play(bool withChildren)
        {
            throw new System.NotImplementedException();
        }
        public bool playOnAwake { get; set; }
        public bool enableEmission { get; set; }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            throw new System.NotImplementedException();
        }
        public void Stop()
        {
            throw new System.NotImplementedException();
        }
    }
}
