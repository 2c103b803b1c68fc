/*
 * Toggle for choosing a minion before a scenario. A static counter shared by every instance caps
 * active selections at MAX_COUNT, and the controller is told about each change.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ScenarioSelectMinionButton : MonoBehaviour
{
    public Image minionImage;
    private Entity.Type type;
    public bool active;

    private const int MAX_COUNT = 3;

    /// <summary>
    /// Static, so all buttons share it and it keeps its value until code resets it.
    /// </summary>
    public static int count = 0;

    public ScenarioMenuController controller;
    
    public Entity.Type GetEntityType()
    {
        return this.type;
    }

    public void SetType(Entity.Type type)
    {
        this.type = type;
    }

    public void SetImage(Sprite image)
    {
        this.minionImage.sprite = image;
    }

    public void OnClick()
    {
        // Deselecting always works because active is true. A new pick works only below the cap, so
        // with 3 already chosen a fourth toggle is switched back off.
        if (MAX_COUNT > count || active)
        {
            this.active = !this.active;
            if (this.active)
            {
                count++;
            }
            else
            {
                count--;
            }
        
            if (controller != null)
            {
                controller.OnSelectMinion(this.active, this.type);
            }
        }
        else
        {
            GetComponent<Toggle>().isOn = false;
        }
    }
} 
