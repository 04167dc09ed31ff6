/*
 * Adds no members to meContainerBase; chopping station code finds its storage pots by this
 * component type.
 */
using UnityEngine;

public class meChoppedContainer : meContainerBase
{
    
    
} 
