/*
 * Exposes an initEventModeUI method whose body is empty.
 */
using UnityEngine;

public class EventModeUIManager : MonoBehaviour
{
    public void initEventModeUI()
    {
        
    }
}
