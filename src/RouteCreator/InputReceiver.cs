using TellaDor.Services.TrainingManager;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

namespace RouteCreator {
    /// <summary>
    /// Receives the pointer input of the route creator: a click on the ground it sits on goes to
    /// the editor as the point hit, the object hit and the mouse button.
    /// </summary>
    public class InputReceiver : MonoBehaviour, IPointerClickHandler {

        [Inject] private TMInputToEntitiesManager inputToEntities;

        public void OnPointerClick(PointerEventData eventData) {
            inputToEntities.Click(eventData.pointerCurrentRaycast.worldPosition, eventData.pointerCurrentRaycast.gameObject, (int)eventData.button);
        }
    }
}
