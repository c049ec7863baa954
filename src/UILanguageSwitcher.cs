/*
 * Shows the saved language's sprite on a button whose presses toggle a column of child buttons for
 * the other languages. Picking a child stores its name as the language, swaps this sprite and
 * removes the column; deployed records whether the column exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILanguageSwitcher : MonoBehaviour
{
    private bool deployed;

    /// <summary>
    /// Keys are language names, reused as the saved prefix and child object names; values are
    /// sprite resource paths.
    /// </summary>
    Dictionary<string, string> prefixesAndFilenames = new Dictionary<string, string>()
    {
        { "English", "buttonLangEn" },
        { "German", "buttonLangDe" },
        { "Russian", "buttonLangRu" },
        { "Ukrainian", "buttonLangUa" },
        { "French", "buttonLangFr" }
    };

    // Use this for initialization
    void Start()
    {
        Debug.Log("=-=-=-= " + PlayerPrefs.GetString("langPrefix"));

        // Throws KeyNotFoundException when the saved string is not a key, such as before any save.
        GetComponent<Image>().sprite = Resources.Load<Sprite>(prefixesAndFilenames[PlayerPrefs.GetString("langPrefix")]);
    }

    void HandleLangPressed(GameObject sender)
    {
        GlobalManager.langPrefix = sender.name;
        GetComponent<Image>().sprite = Resources.Load<Sprite>(prefixesAndFilenames[sender.name]);

        DestroyChildren();
        deployed = false;

        PlayerPrefs.SetString("langPrefix", sender.name);
    }

    public void OnButtonHit()
    {
        if (!deployed)
        {
            // Starts at 1 so the first child lands one step below, not over this button.
            int i = 1;
            foreach (var language in prefixesAndFilenames)
            {
                // Skips the current language, so it never gets a child button.
                if (language.Key == GlobalManager.langPrefix)
                    continue;

                GameObject go = new GameObject(language.Key);

                go.AddComponent<CanvasRenderer>();
                Image img = go.AddComponent<Image>();
                img.sprite = Resources.Load<Sprite>(language.Value);

                // Each iteration declares its own go, so each listener passes its own button.
                go.AddComponent<Button>().onClick.AddListener(() => HandleLangPressed(go));

                // Set the layer to UI
                go.layer = LayerMask.NameToLayer("UI");

                // Set the mini-button's parent to be this button
                go.transform.parent = transform;

                // Set the position of the mini-button to this button
                go.transform.localPosition = Vector3.zero;

                // Offset is button width times i: for width 100, the second child tweens to -200.
                LeanTween.moveLocalY(go, -GetComponent<RectTransform>().sizeDelta.x * i, 0.2f).setEase(LeanTweenType.easeInOutExpo);

                // Set the scale to the same as this button
                go.transform.localScale = Vector3.one;

                i++;
            }

            deployed = true;
        }
        else
        {
            DestroyChildren();
            deployed = false;
        }
    }

    void DestroyChildren()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
