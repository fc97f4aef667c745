/*
 * Component exposing a public kConsumProductIds string array, assignable in the Inspector, with no
 * other logic.
 */
using static ConfigEngine;
using UnityEngine;

public class PurchaseEngine : MonoBehaviour
{
//-----------------------
    public string[] kConsumProductIds;
//-------------------------------------------------------------------------
    void Start()
    {
    }
//-------------------------------------------------------------------------
}
