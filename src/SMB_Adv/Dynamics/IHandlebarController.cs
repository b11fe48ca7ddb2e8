/*
 * Write-only steering input: implementers receive SteerInput but expose no getter.
 */
using UnityEngine;

namespace SMB_Adv.Dynamics {
    public interface IHandlebarController {
        float SteerInput { set; }
    }
}
