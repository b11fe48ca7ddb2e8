/*
 * Feeds Unity's EventSystem from the injected input service. Zenject calls Initialization after
 * injection. Until the service reports ready, either at once or through a one-time OnServiceReady
 * handler, Process does nothing. Each Process sends update-selected to the current selection.
 * Then, if navigation events are on and nothing used it, it sends a throttled move event, then
 * submit or cancel.
 */
using Zenject;
using UnityEngine;
using UnityEngine.EventSystems;
using TellaDor.Services;

public class BabelInputModule : BaseInputModule
{
    [Inject] IInputService _inputService;
    bool iamInitialized;
    [Inject]
    void Initialization() {
        if (_inputService.IsServiceReady)
            Map();
        else
        _inputService.OnServiceReady += HandleOnGlobalServiceInitialized;
    }

    void HandleOnGlobalServiceInitialized(IService service)
    {
        _inputService.OnServiceReady -= HandleOnGlobalServiceInitialized;
        Map();
    }
    void Map(){
        iamInitialized = true;
    }
    public override void Process()
    {
        if(!iamInitialized)return;
        bool usedEvent = SendUpdateEventToSelectedObject();

        if (eventSystem.sendNavigationEvents)
        {
            if (!usedEvent)
                usedEvent |= SendMoveEventToSelectedObject();

            if (!usedEvent)
                SendSubmitEventToSelectedObject();
        }
    }
    /// <summary>
    /// Submit and cancel are checked separately, so both can fire in one frame on the same event
    /// data; the result reports whether either handler marked it used.
    /// </summary>
    protected bool SendSubmitEventToSelectedObject(){
        if (eventSystem.currentSelectedGameObject == null)
            return false;

        var data = GetBaseEventData();
        if (_inputService.GetButtonDown(45))
            ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.submitHandler);

        if (_inputService.GetButtonDown(17))
            ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.cancelHandler);

        return data.used;
    }

    protected bool SendUpdateEventToSelectedObject()
    {
        if (eventSystem.currentSelectedGameObject == null)
            return false;

        var data = GetBaseEventData();
        ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, data, ExecuteEvents.updateSelectedHandler);
        return data.used;
    }


    int m_ConsecutiveMoveCount = 0;

    private float m_PrevActionTime;
    private Vector2 m_LastMoveVector;

    private float m_RepeatDelay;
    private float m_InputActionsPerSecond;


    private bool SendMoveEventToSelectedObject()
    {
        float time = Time.unscaledTime;

        Vector2 movement = GetRawMoveVector();

        if (Mathf.Approximately(movement.x, 0f) && Mathf.Approximately(movement.y, 0f))
        {
            m_ConsecutiveMoveCount = 0;
            return false;
        }

        // If user pressed key again, always allow event
        var allow = IsDPadPressed();

        // A positive dot product means the same general direction: last (1,0) then (1,0) gives 1
        // and counts as similar, while (1,0) then (-1,0) gives -1 and does not.
        var similarDir = (Vector2.Dot(movement, m_LastMoveVector) > 0);

        // Without a fresh press, a second consecutive step in a similar direction waits
        // m_RepeatDelay after the last action; any other step waits 1 / m_InputActionsPerSecond
        // seconds.
        if (!allow)
        {
            if (similarDir && m_ConsecutiveMoveCount == 1)
            {
                allow = time > m_PrevActionTime + m_RepeatDelay;
            }
            else
            {
                allow = time > m_PrevActionTime + 1f / m_InputActionsPerSecond;
            }
        }
        if (!allow)
        {
            return false;
        }

        AxisEventData axisEvent = GetAxisEventData(movement.x, movement.y, 0.6f);
        ExecuteEvents.Execute(eventSystem.currentSelectedGameObject, axisEvent, ExecuteEvents.moveHandler);
        // A direction change restarts the count, so after the increment it is 1 and the next
        // similar step uses the repeat delay.
        if (!similarDir)
            m_ConsecutiveMoveCount = 0;
        m_ConsecutiveMoveCount++;
        m_PrevActionTime = time;
        m_LastMoveVector = movement;
        return axisEvent.used;
    }

    private bool IsDPadPressed()
    {
        return _inputService.GetButtonDown(15) ||
               _inputService.GetButtonDown(16) ||
               _inputService.GetButtonDown(2) ||
               _inputService.GetButtonDown(1);
    }
    /// <summary>
    /// Each ID sets one axis to -1 or +1; when both IDs of an axis are down, the later check wins.
    /// </summary>
    private Vector2 GetRawMoveVector()
    {
        Vector2 move = Vector2.zero;
        if (_inputService.GetButtonDown(15))
            move.x = -1f;
        if (_inputService.GetButtonDown(16))
            move.x = 1f;
        if (_inputService.GetButtonDown(2))
            move.y = -1f;
        if (_inputService.GetButtonDown(1))
            move.y = 1f;

        return move;
    }
    /// <summary>
    /// Keeps the existing selection when there is one, otherwise falls back to the EventSystem's
    /// first selected object, and passes it to SetSelectedGameObject.
    /// </summary>
    public override void ActivateModule()
    {
        base.ActivateModule();

        GameObject toSelect = eventSystem.currentSelectedGameObject;

        if (toSelect == null)
            toSelect = eventSystem.firstSelectedGameObject;

        eventSystem.SetSelectedGameObject(toSelect, GetBaseEventData());
    }
}
