/*
 * Empty PropertyAttribute that is applied to fields only as a marker.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
}
