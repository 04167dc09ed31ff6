/*
 * Reward slot that writes its quantity label while hiding itself; Activate turns its root on
 * later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIRewards
{

    public GameObject root;
    public Transform icon;
    public Text txquantity;



    public void SetReward(int quantity)
    {
        root.SetActive(false);
        txquantity.text = quantity + string.Empty;
    }

    public void Activate()
    {
        root.SetActive(true);
    }

}
