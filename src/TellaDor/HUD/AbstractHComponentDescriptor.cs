/*
 * Declares the serializable field groups that HUD descriptors expose in the Unity Inspector, one
 * struct per kind of gauge or LED readout, plus the base descriptor MonoBehaviour. The structs
 * only hold references to scene objects such as images, legacy texts, TextMeshPro texts and
 * transforms; the components built for each descriptor read them. Awake sets RootPanel to the
 * descriptor's own RectTransform. AbstractHComponent.ShowComponent and HideComponent then toggle
 * that panel, and fall back to the component's own GameObject when RootPanel is null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using RectTransform = UnityEngine.RectTransform;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

namespace TellaDor.HUD
{
	public abstract class AbstractHComponentDescriptor : MonoBehaviour, IHComponentDescriptor
	{
        #region Analogic Speedometer
        /// <summary>
        /// [Serializable] lets Unity show and save this nested struct when a descriptor subclass
        /// declares a field of it; without the attribute the Inspector drops the whole group.
        /// </summary>
        [Serializable]
        public struct Needle
        {
            public Transform Pivot;       // Needle pivot Point in Unity.
            public float Velocity;          // The needle will change the velocity by easing + velocity.

            /// <summary>
            /// Unity draws this header text above MinValue in the Inspector, so the two range
            /// values appear as one labelled group.
            /// </summary>
            [Header("These values may be overwritten")]
            public int MinValue;            // Needle Min. rotation mapping Value, this can be overwritten by the Speed directive.
            public int MaxValue;			// Needle Max. rotation mapping Value, this can be overwritten by the RPM directive.

            /// <summary>
            /// A header of a single space draws an empty label, which only adds a visual gap before
            /// the two rotation limits.
            /// </summary>
            [Header(" ")]
            public float MinValueRotation;  // Needle Min. rotation graus, this value can't be overwritten.
            public float MaxValueRotation;  // Needle Max. rotation graus, this value can't be overwritten.
        }
        #endregion

        #region Bar
        [Serializable]
        public struct Bar
        {
            public float MinValue;                  // Min Value. Mapping to minimum rotation value
            public float MaxValue;	                // Max Value. Mapping to Max rotation value
            /// <summary>
            /// The images are an array, so a bar can be built from any number of segment images.
            /// </summary>
            public UnityEngine.UI.Image[] BarComponents;    // The image that make up the bar
        }
        #endregion

        #region Led Clock
        /// <summary>
        /// Each of the four digit positions has one array for its colon set and one for its mark
        /// set; MarkType is a single image shared by the whole clock.
        /// </summary>
        [Serializable]
        public struct LedClock
        {
            public Image[] HourTenColon;
            public Image[] HourUnitColon;
            public Image[] MinuteTenColon;
            public Image[] MinuteUnitColon;

            public Image[] HourTenMark;
            public Image[] HourUnitMark;
            public Image[] MinuteTenMark;
            public Image[] MinuteUnitMark;
            public Image MarkType;
        }
        #endregion

        #region Led Digital Clock
        /// <summary>
        /// One Image per digit of hours, minutes and seconds plus one image for each separator;
        /// ArrayLedTimer below keeps the same layout but holds an array for each digit.
        /// </summary>
        [Serializable]
        public struct LedTimer
        {
            public Image MinuteSecondPoints;
            public Image HourMinutePoints;
            [SerializeField]
            public Image NumbersTenMinute;
            public Image NumbersUnitMinute;
            public Image NumbersTenHour;
            public Image NumbersUnitHour;
            public Image NumbersTenSecond;
            public Image NumbersUnitSecond;
        }
        #endregion

        #region Led Array Digital Clock
        [Serializable]
        public struct ArrayLedTimer
        {
            public Image MinuteSecondPoints;
            public Image HourMinutePoints;
            [SerializeField]
            public Image[] NumbersTenMinute;
            public Image[] NumbersUnitMinute;
            public Image[] NumbersTenHour;
            public Image[] NumbersUnitHour;
            public Image[] NumbersTenSecond;
            public Image[] NumbersUnitSecond;
        }
        #endregion

        #region Led Bike Kilometer
        /// <summary>
        /// Four digit arrays plus three RectTransforms for the unit, ten and hundred positions; the
        /// extended variant below adds ten-thousand and hundred-thousand arrays but keeps the same
        /// three RectTransforms.
        /// </summary>
        [Serializable]
        public struct LedBikeKilometer
        {
            [SerializeField]
            public Image[] NumbersUnitThousand;
            public Image[] NumbersHundred;
            public Image[] NumbersTen;
            public Image[] NumbersUnit;

            public RectTransform UnitSlider;
            public RectTransform TenSlider;
            public RectTransform HundredSlider;
        }
        #endregion

        #region Led Extended Bike Kilometer
        [Serializable]
        public struct LedExtendedBikeKilometer
        {
            [SerializeField]
            public Image[] NumbersHundredThousand;
            public Image[] NumbersTenThousand;
            public Image[] NumbersUnitThousand;
            public Image[] NumbersHundred;
            public Image[] NumbersTen;
            public Image[] NumbersUnit;

            public RectTransform UnitSlider;
            public RectTransform TenSlider;
            public RectTransform HundredSlider;
        }
        #endregion

        #region Led Gear

        /// <summary>
        /// The three gear readouts share the two arrow images and differ only in how the gear is
        /// drawn: an Image array here, a legacy UI Text in LedGearText, a TMP_Text in
        /// LedGearTMPText.
        /// </summary>
        [Serializable]
        public struct LedGear
        {
            public Image LongGearArrow;
            public Image ShortGearArrow;
            [SerializeField]
            public Image[] Numbers;
        }
		#endregion

        #region Led Gear as Text
        [Serializable]
        public struct LedGearText
        {
            public Image LongGearArrow;
            public Image ShortGearArrow;
            [SerializeField]
            public Text Gear;
        }
        #endregion

        #region Led Gear as TMP_Text
        [Serializable]
        public struct LedGearTMPText
        {
            public Image LongGearArrow;
            public Image ShortGearArrow;
            [SerializeField]
            public TMP_Text Gear;
        }
        #endregion

        #region Led Kilometer
        [Serializable]
        public struct LedKilometer
        {
            public Image KilometerUnit;
            [SerializeField]
            public Image[] NumbersHundred;
            public Image[] NumbersTen;
            public Image[] NumbersUnit;
        }
        #endregion

        #region Led Extended Kilometer
        /// <summary>
        /// Adds thousand, ten-thousand, hundred-thousand and million digit arrays to the hundred,
        /// ten and unit arrays of LedKilometer, but has no KilometerUnit image.
        /// </summary>
        [Serializable]
        public struct LedExtendedKilometer
        {
            [SerializeField]
            public Image[] NumbersHundred;
            public Image[] NumbersTen;
            public Image[] NumbersUnit;

            public Image[] NumbersHundredThousand;
            public Image[] NumbersTenThousand;
            public Image[] NumbersUnitThousand;
            public Image[] NumbersMillion;
        }
        #endregion

        #region Led Litres
        [Serializable]
        public struct LedLitres
        {
            public Image DecimalPoint;
            [SerializeField]
            public Image[] NumbersHundred;
            public Image[] NumbersTen;
            public Image[] NumbersUnit;
            public Image[] NumbersDecimal;
        }
        #endregion

        #region Led Loader Tachometer
        [Serializable]
        public struct LedLoaderTachometer
        {
            [SerializeField]
            public Image[] NumbersUnitThousand;
            public Image[] NumbersHundred;
            public Image[] NumbersTen;
            public Image[] NumbersUnit;
            public Image Point; 
            public Image RPMIndicator;
        }
        #endregion

        #region Led Loader Velocimeter
        [Serializable]
        public struct LedLoaderVelocimeter
        {
            [SerializeField]
            public Image[] NumbersTen;
            public Image[] NumbersUnit;
            public Image KmhIndicator;
        }
        #endregion

        #region Percent
        /// <summary>
        /// Percent and TonsCargo hold UI Text arrays per digit instead of the Image arrays used by
        /// the LED groups.
        /// </summary>
        [Serializable]
        public struct Percent
        {
            [SerializeField]
            public Text[] NumbersHundred;
            public Text[] NumbersTen;
            public Text[] NumbersUnit;
        }
        #endregion

        #region Tons Cargo
        [Serializable]
        public struct TonsCargo
        {
            [SerializeField]
            public Text[] NumbersUnitThousand;
            public Text[] NumbersHundred;
            public Text[] NumbersTen;
            public Text[] NumbersUnit;
        }
        #endregion

        #region Units Display
        /// <summary>
        /// Holds the value and its units label as two separate TextMeshPro texts.
        /// </summary>
        [Serializable]
        public struct UnitsDisplay
        {
            public TMP_Text ValueText;
            public TMP_Text UnitsText;
        }
        #endregion

        #region Vehicle Group
        [Serializable]
        public struct VehicleGroup
        {      
            [SerializeField]
            public Image vehicleImage;
            public Image[] vehicleDoors;
            public Image FrontWheel;
            public Image Ramp;
        }
        #endregion

        #region ImagesArray
        [Serializable]
        public struct ImagesArray
        {
            [SerializeField]
            public Image[] totalImages;
        }
        #endregion

        #region InstructorCategoryComponent
        [Serializable]
        public struct InstructorCategoryComponent
        {
            [SerializeField] 
            public Image OpeningSprite;
            [SerializeField]
            public Button CategoryButton;
            [SerializeField]
            public GameObject[] CategoryOptions;
        }
        #endregion

        /// <summary>
        /// Unity does not serialize auto-properties, so these two start null on every load and can
        /// only be set from code.
        /// </summary>
        public GameObject SelectedGUIElement { get; set; }
        public GameObject PreviousGUIElement { get; set; }
        /// <summary>
        /// A public field, so Unity serializes it and the Inspector can fill it; CategoryComponent
        /// exposes the same data without a setter.
        /// </summary>
        public InstructorCategoryComponent categoryComponent;
       
        /// <summary>
        /// Also an auto-property, so the Inspector cannot set it; Awake fills it.
        /// </summary>
        public RectTransform RootPanel { get; set; }

        /// <summary>
        /// InstructorCategoryComponent is a struct, so this getter returns a copy; its fields can
        /// only be changed through the categoryComponent field.
        /// </summary>
        public InstructorCategoryComponent CategoryComponent { get { return categoryComponent; } }

        /// <summary>
        /// Unity runs Awake only once the GameObject is active, so RootPanel stays null before
        /// that, and stays null if the object has a plain Transform. A subclass that overrides
        /// Awake must call base.Awake, or ShowComponent and HideComponent will toggle the
        /// component's own GameObject instead.
        /// </summary>
        protected virtual void Awake()
        {
            RootPanel = gameObject.GetComponent<RectTransform>();
        }
    }
}
