/*
 * HUDParameterValue collection keyed by button id, with a title and description; Add overloads
 * accept a ready value or a button id plus string, int, float, double or literal-value-description
 * data.
 */
using System;
using TellaDor.HUD;

namespace TellaDor {
    public interface IDriveSessionParameters {
        String title { get; set; }
        String description { get; set; }
        void Add(HUDParameterValue paramValue);
        void Add(int buttonId, string value);
        void Add(int buttonId, int value);
        void Add(int buttonId, float value);
        void Add(int buttonId, double value);
        void Add(int buttonId, string literal, string value, string description);
        void Remove(int buttonId);
        HUDParameterValue Get(int buttonId);
        void Clear();
        int Count();
    }
}
