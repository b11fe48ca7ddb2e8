/*
 * Fingerprint data as three settable strings: FIR text, JPG and WSQ.
 */
namespace TellaDor {
    public interface IFingerPrintInfo {
        string FingerprintTextFIR { get; set; }
        string FingerprintBase64JPG { get; set; }
        string FingerprintBase64WSQ { get; set; }
    }
}
