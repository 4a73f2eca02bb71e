// Stand-in of the Unity engine's scene manager, UI, Input System, TextMesh Pro and editor types, written from the
// game's calls; not the engine. The editor part only compiles: no inspector runs here.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the frame's end: the scene is emptied and Engine.loadedScene becomes the index.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.UIElements
{
    public class Image
    {
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Started,
        Performed,
        Canceled
    }

    public class InputAction
    {
        // The host makes one as the engine's PlayerInput would: a press is started then performed, a release canceled.
        public struct CallbackContext
        {
            readonly InputActionPhase phase;
            readonly Vector2 value;

            public CallbackContext(InputActionPhase phase, Vector2 value)
            {
                this.phase = phase;
                this.value = value;
            }

            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;

            public T ReadValue<T>() where T : struct
            {
                return (T)(object)value;
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}

namespace UnityEditor
{
    public class CustomPropertyDrawer : Attribute
    {
        public CustomPropertyDrawer(Type type)
        {
        }
    }

    public class SerializedProperty
    {
    }

    public abstract class PropertyDrawer
    {
        public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
        }
    }

    public static class EditorGUI
    {
        public static void PropertyField(Rect position, SerializedProperty property, GUIContent label)
        {
        }
    }
}
