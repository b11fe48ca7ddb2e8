/*
 * Instructor record: inherits fingerprint strings, adds name, ID, a Texture2D photo, CPF, Email,
 * CIP and a Reset method.
 */
using UnityEngine;

namespace TellaDor {
    public interface IInstructor : IFingerPrintInfo {
        string Name { get; set; }
        string ID { get; set; }
        Texture2D _Photo { get; set; }
        string CPF { get; set; }
        string Email { get; set; }
        string CIP { get; set; }

        void Reset();
    }
}
