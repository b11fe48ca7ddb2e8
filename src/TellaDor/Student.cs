/*
 * Holds one student's session data as settable properties: fingerprint and photo strings, a photo
 * texture, identity and contact text, and a typed gender and age next to their code strings. Reset
 * returns all of them to defaults.
 */
using UnityEngine;

namespace TellaDor
{
    /// <summary>
    /// The student of the session.
    /// </summary>
    public class Student : IStudent
    {
        public string FingerprintTextFIR { get; set; }
        public string FingerprintBase64JPG { get; set; }
        public string FingerprintBase64WSQ { get; set; }
        public string Photo { get; set; }
        public string Name { get; set; }
        public string GenderCode { get; set; }
        public string AgeCode { get; set; }
        public string ZIP { get; set; }
        public string ID { get; set; }
        public string CPF { get; set; }
        public string Email { get; set; }
        public string CIP { get; set; }
        public Texture2D PhotoTexture { get; set; }
        /// <summary>
        /// Gender and GenderCode are set on their own, and so are Age and AgeCode, so changing one
        /// leaves its partner as it was.
        /// </summary>
        public GenderEnum Gender { get; set; }
        public int Age { get; set; }

        /// <summary>
        /// Clears all fifteen properties: strings and the texture to null, Gender to the enum's
        /// zero value, and Age to 0.
        /// </summary>
        public void Reset()
        {
            FingerprintTextFIR = FingerprintBase64JPG = FingerprintBase64WSQ = null;
            Photo = Name = GenderCode = AgeCode = ZIP = ID = CPF = Email = CIP = null;
            PhotoTexture = null;
            Gender = default(GenderEnum);
            Age = 0;
        }
    }
}
