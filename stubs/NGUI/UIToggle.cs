// Stand-in for NGUI's UIToggle: keeps the checked value; a click flips it; within a radio group
// (group above 0) turning one on turns the others off; a change reaches UIToggledObjects.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    [SerializeField] bool mValue;

    public int group;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
                foreach (UIToggle other in new List<UIToggle>(EngineLoop.Live<UIToggle>()))
                    if (other != this && other.group == group) other.value = false;
            UIToggledObjects objects = GetComponent<UIToggledObjects>();
            if (objects != null) objects.Toggle(value);
        }
    }

    // A checked option of a radio group stays checked when clicked again.
    void OnClick()
    {
        if (group == 0 || !mValue) value = !mValue;
    }
}
