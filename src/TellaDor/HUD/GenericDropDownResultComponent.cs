/*
 * Empty class marked Obsolete; it has no members.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    [Obsolete("Not used core 2.0")]
    public class GenericDropDownResultComponent {}
}
