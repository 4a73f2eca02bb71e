using UnityEngine;

// Inspector property that adds the line [ReadOnlyInspector] above any property, making it able to be viewed in the engine but not editted.
public class ReadOnlyInspectorAttribute : PropertyAttribute
{
}
