using UnityEngine;

public class meSupplements : MonoBehaviour
{
}
