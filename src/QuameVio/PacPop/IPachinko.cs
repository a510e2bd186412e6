/*
 * Declares a pachinko element's ID and its score offset transform.
 */
using UnityEngine;

namespace QuameVio.PacPop
{
    public interface IPachinko
    {
        int pachinkoID { get; }
        Transform scoreOffset { get; }
    }
}
