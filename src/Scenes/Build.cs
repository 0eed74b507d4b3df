/*
 * Static helpers that create a game object under an optional parent, attach a component, hook
 * callbacks and return the new part so callers can store it in a field. Obj is the base that every
 * other helper builds through. Sprites are cached by name, so all uses of one name share a single
 * Sprite. ClosingPanel and EffectContent pair a component with clips whose events call methods on
 * it: DeactiveObject for closing, and EffectPanel for fading. A panel's close clip only does
 * something when the receiving component sits on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Small helpers the start code lays scenes and prefabs out with, the way a scene file would.
/// Art and sound are blank placeholders that carry only a name.
/// </summary>
public static class Build
{
    /// <summary>
    /// Name-to-sprite cache, filled lazily by Spr and never cleared.
    /// </summary>
    static readonly Dictionary<string, Sprite> s_Sprites = new Dictionary<string, Sprite>();

    public static Sprite Spr(string name)
    {
        Sprite sprite;
        // The first request for a name creates and stores the sprite. Later requests return that
        // same object, so Spr("LevelOn") called twice gives one Sprite.
        if (!s_Sprites.TryGetValue(name, out sprite))
        {
            sprite = new Sprite(name);
            s_Sprites[name] = sprite;
        }
        return sprite;
    }

    /// <summary>
    /// With a null parent the object stays at the root. The active flag is applied after parenting.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The position is local, so it is relative to the parent when there is one.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent, Vector3 position, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>
    /// Adds a NameState holding the given State to the object and returns it.
    /// </summary>
    public static NameState SetState(GameObject go, State state)
    {
        NameState nameState = go.AddComponent<NameState>();
        nameState.state = state;
        return nameState;
    }

    public static Text Txt(GameObject parent, string name, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Img(GameObject parent, string name, string sprite = null)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        // Null is tested here because the cache's Dictionary would throw on a null key. A null
        // name leaves the image without a sprite.
        image.sprite = sprite == null ? null : Spr(sprite);
        return image;
    }

    /// <summary>
    /// The button's image sprite is named after the button itself. Listeners are added in argument
    /// order, so GameScene's BtnRestart calls pause.BtnRestart first and then hides pauseRoot.
    /// </summary>
    public static Button Btn(GameObject parent, string name, params UnityAction[] onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>().sprite = Spr(name);
        Button button = go.AddComponent<Button>();
        foreach (UnityAction call in onClick)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    public static Slider Sld(GameObject parent, string name, UnityAction onChanged, UnityAction onDown, UnityAction onUp)
    {
        GameObject go = Obj(name, parent);
        Slider slider = go.AddComponent<Slider>();
        // The new slider value is dropped; onChanged has to read slider.value itself.
        slider.onValueChanged.AddListener(v => onChanged());
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        // Press and release arrive through an EventTrigger on the same object, separate from value
        // changes. This lets a handler act when the drag starts and when it ends.
        AddEntry(trigger, EventTriggerType.PointerDown, e => onDown());
        AddEntry(trigger, EventTriggerType.PointerUp, e => onUp());
        return slider;
    }

    /// <summary>
    /// Adds one entry of the given event type, with a single listener, to the trigger's list.
    /// </summary>
    public static void AddEntry(EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> call)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(call);
        trigger.triggers.Add(entry);
    }

    public static Toggle Tgl(GameObject parent, string name, UnityAction onChanged)
    {
        Toggle toggle = Obj(name, parent).AddComponent<Toggle>();
        // As with the slider, the toggle's new state is not passed on to onChanged.
        toggle.onValueChanged.AddListener(v => onChanged());
        return toggle;
    }

    public static Scrollbar Scroll(GameObject parent, string name, UnityAction onChanged)
    {
        Scrollbar bar = Obj(name, parent).AddComponent<Scrollbar>();
        // The scrollbar's value is likewise dropped before onChanged is called.
        bar.onValueChanged.AddListener(v => onChanged());
        return bar;
    }

    /// <summary>
    /// The children named name0 .. name(count-1), each with an Image.
    /// </summary>
    public static GameObject Row(GameObject parent, string name, int count, string sprite, bool active = true)
    {
        // A count of 0 yields an empty row. The active flag hides each child image while the row
        // object itself stays active.
        GameObject row = Obj(name, parent);
        for (int i = 0; i < count; i++)
        {
            // Children are named by appending the index, so Row(go, "Levels", 10, …) makes Levels0
            // through Levels9.
            Img(row, name + i, sprite).gameObject.SetActive(active);
        }
        return row;
    }

    public static Image[] Images(GameObject row)
    {
        // One slot per child, in child order; a child without an Image leaves a null slot.
        Image[] images = new Image[row.transform.childCount];
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = row.transform.GetChild(i).GetComponent<Image>();
        }
        return images;
    }

    /// <summary>
    /// Registers the clips on a new Animator in the order they are passed.
    /// </summary>
    public static Animator Anim(GameObject go, params AnimationClip[] clips)
    {
        Animator animator = go.AddComponent<Animator>();
        foreach (AnimationClip clip in clips)
        {
            animator.Clip(clip);
        }
        return animator;
    }

    /// <summary>
    /// The 0.25 s default length matches the 0.25 s event times used by ClosingPanel and the popup
    /// close clips.
    /// </summary>
    public static AnimationClip Clip(string name, float length = 0.25f)
    {
        return new AnimationClip(name, length);
    }

    /// <summary>
    /// A panel that opens with its "Open" clip and closes with the named clip, whose end calls
    /// DeactiveObject.Deactive.
    /// </summary>
    public static Animator ClosingPanel(GameObject go, string close, State state)
    {
        // The DeactiveObject added here receives the close clip's "Deactive" event.
        go.AddComponent<DeactiveObject>();
        SetState(go, state);
        // The event sits at 0.25 s, the default clip length, so it fires as the close clip ends.
        return Anim(go, Clip("Open"), Clip(close).Event(0.25f, "Deactive"));
    }

    /// <summary>
    /// The child 0 of a popup: its EffectPanel fades in on enable and fades out to scale zero,
    /// which hides the popup. A panel the back button closes also hides through the fade-out's
    /// DeactiveObject event, which refreshes the back button's state.
    /// </summary>
    public static GameObject EffectContent(GameObject popup, bool refreshesBack = false)
    {
        GameObject content = Obj("Content", popup);
        // The fade-out scales to zero and is given no start scale.
        AnimationClip fadeOut = Clip("FadeOut").Scale(null, Vector3.zero);
        Anim(content, Clip("FadeIn").Scale(Vector3.zero, Vector3.one), fadeOut);
        content.AddComponent<EffectPanel>();
        if (refreshesBack)
        {
            // ListObjs holds the popup itself rather than the content, so the event hides the
            // whole popup.
            content.AddComponent<DeactiveObject>().ListObjs = new GameObject[] { popup };
            // The event is placed at the clip's own length, so it fires exactly when the fade
            // ends.
            fadeOut.Event(fadeOut.length, "DeactiveListGameObject");
        }
        return content;
    }

    public static SpriteRenderer SpriteOn(GameObject go, string sprite)
    {
        // Same null guard as Img: a null name leaves the renderer without a sprite.
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = sprite == null ? null : Spr(sprite);
        return renderer;
    }

    /// <summary>
    /// Sets the 2D box size in local units and whether the box is a trigger.
    /// </summary>
    public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }
}
