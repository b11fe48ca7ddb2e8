using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using TMPro;
using UnityEngine;

namespace TellaDor.Utils
{
    /// <summary>
    /// Watches a script file once a second and reloads it into the text area whenever its hash
    /// changes, until the text area is gone.
    /// </summary>
    public class ScriptHashChecker
    {
        private string lastHash;

        public IEnumerator IRefresh(string scriptPath, TMP_InputField textArea)
        {
            while (textArea != null)
            {
                if (File.Exists(scriptPath))
                {
                    byte[] content = File.ReadAllBytes(scriptPath);
                    string hash = Convert.ToBase64String(SHA256.HashData(content));
                    if (hash != lastHash)
                    {
                        lastHash = hash;
                        textArea.text = File.ReadAllText(scriptPath);
                    }
                }
                yield return new WaitForSeconds(1f);
            }
        }
    }
}
