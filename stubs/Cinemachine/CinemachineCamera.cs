// Stand-in for Cinemachine (Unity.Cinemachine): the virtual camera keeps its Follow and LookAt targets.
using UnityEngine;

namespace Unity.Cinemachine
{
    public class CinemachineCamera : Behaviour
    {
        public Transform Follow;
        public Transform LookAt;
    }
}
