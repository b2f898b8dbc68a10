/*
 * Declares a MonoBehaviour component with no fields or methods, so it adds no behaviour.
 */
using UnityEngine;

public class CounterRotatePeekBehaviour : MonoBehaviour {

}
