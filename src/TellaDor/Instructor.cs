/*
 * Holds the session instructor's identity: name, ids, contact details, photo and fingerprint data
 * as FIR text, base64 JPG and base64 WSQ. Reset sets every property back to null, so the same
 * object can be filled again.
 */
using UnityEngine;

namespace TellaDor
{
    /// <summary>
    /// The instructor of the session.
    /// </summary>
    public class Instructor : IInstructor
    {
        public string FingerprintTextFIR { get; set; }
        public string FingerprintBase64JPG { get; set; }
        public string FingerprintBase64WSQ { get; set; }
        public string Name { get; set; }
        public string ID { get; set; }
        public Texture2D _Photo { get; set; }
        public string CPF { get; set; }
        public string Email { get; set; }
        public string CIP { get; set; }

        public void Reset()
        {
            FingerprintTextFIR = FingerprintBase64JPG = FingerprintBase64WSQ = null;
            Name = ID = CPF = Email = CIP = null;
            _Photo = null;
        }
    }
}
