/*
 * A slider with a numeric label whose fill image is coloured by whether the shown value lies
 * outside a symmetric dead zone.
 */
using UnityEngine;
using UnityEngine.UI;
using SMB_Adv.Dynamics;

namespace SMB_Adv.Debug
{
    public class SMBSliderItem : MonoBehaviour
    {
        [SerializeField] Color inDZColor;
        [SerializeField] Color outOfDZColor;
        [SerializeField] Text textValue;
        [SerializeField] Slider slider;
        [SerializeField] Image sliderImage;

        public void SetSliderValue(float value, float deathZoneValue)
        {
            // Only values strictly beyond ±deathZoneValue count as outside; the bounds themselves
            // are inside. With 0.2, a value of 0.2 is in and 0.21 is out; with 0, every nonzero
            // value is out.
            if (value > deathZoneValue || value < -deathZoneValue)
            {
                sliderImage.color = outOfDZColor;
            }
            else
            {
                sliderImage.color = inDZColor;
            }

            SetSliderValue(value);
        }

        public void SetSliderValue(float value)
        {
            slider.value = value;
            // The label uses five decimals, so 0.5 shows as 0.50000.
            textValue.text = value.ToString("F5");
        }

        /// <summary>
        /// Changes the slider's normal tint, which is separate from the fill image colour set by
        /// SetSliderValue.
        /// </summary>
        public void SetSliderColor(Color color)
        {            
            ColorBlock colors = slider.colors;
            colors.normalColor = color;
            slider.colors = colors;
        }
    }
}
