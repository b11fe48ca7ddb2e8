/*
 * Each enabled instance adds itself to a static list shared by all instances and removes itself
 * when disabled; Update and OnBindingKey are virtual for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;

public class JALTALOR_UIKeyBindings : MonoBehaviour
{
    public KeyCode[] keyCodes;


    static List<JALTALOR_UIKeyBindings> mList = new List<JALTALOR_UIKeyBindings>();
    protected virtual void OnEnable() { mList.Add(this); }
    protected virtual void OnDisable() { mList.Remove(this); }
    private void OnNavigate(KeyCode key)
    {

    }
    protected virtual void Update()
    {
    }

    protected virtual void OnBindingKey(KeyCode key)
    {

    }
}
