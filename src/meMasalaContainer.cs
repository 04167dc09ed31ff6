/*
 * Spice storage pot whose behaviour all comes from meContainerBase.
 */
using UnityEngine;


public class meMasalaContainer : meContainerBase
{
}
