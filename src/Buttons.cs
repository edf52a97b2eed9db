/*
 * Turns mouse events on this object into a pressed, normal or disabled look. On release over the
 * object, it broadcasts buttonCallBack to buttonDelegate with this object as the argument. Each
 * visual change uses a sprite when one is assigned and otherwise tints the first material of a
 * MeshRenderer. isOverIt tracks hover, isClicked tracks a press in progress, and isEnabled gates
 * every handler.
 */
using UnityEngine;

public class Buttons : MonoBehaviour {

	public GameObject buttonDelegate;
    public Sprite buttonNormal;
    public Sprite buttonPressed;
	public Sprite buttonDisabled;

	private SpriteRenderer buttonSpriteRend;
	private MeshRenderer meshRenderer;
	private Collider buttonCollider;
    private bool isOverIt;
    private bool isEnabled;
    private bool isClicked;

    // Use this for initialization
    void Start () {
        isOverIt = false;
        isEnabled = true;
		isClicked = false;
	
		buttonSpriteRend = GetComponent<SpriteRenderer>();
		meshRenderer = GetComponent<MeshRenderer>();
		buttonCollider = GetComponent<Collider>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Hovering alone changes nothing. Coming back while the mouse is still held after leaving
    /// restores the pressed look.
    /// </summary>
    void OnMouseEnter()
    {
        if (!isEnabled) return;

        isOverIt = true;

        if (buttonPressed != null && isClicked) 
        {
			buttonSpriteRend.sprite = buttonPressed;	
        }
		else if (meshRenderer != null && isClicked)
		{
			meshRenderer.materials[0].color = Color.gray;
		}
    }

    /// <summary>
    /// Leaving reverts to the normal look even mid-press. isClicked stays set so that a later
    /// re-entry can show the pressed look again.
    /// </summary>
    void OnMouseExit()
    {
        if (!isEnabled) return;

        if (buttonNormal != null)
        {
            buttonSpriteRend.sprite = buttonNormal;
        }
		else if (meshRenderer != null)
		{
			meshRenderer.materials[0].color = Color.white;
		}

        isOverIt = false;
    }

    void OnMouseDown()
    {
		if (!isEnabled) return;
		isClicked = true;
		
		if (buttonPressed != null)
		{
			buttonSpriteRend.sprite = buttonPressed;
		}
		else if (meshRenderer != null)
		{
			meshRenderer.materials[0].color = Color.gray;
		}
    }

    /// <summary>
    /// The callback fires only if the pointer is still over the button at release, so dragging off
    /// before letting go cancels the click.
    /// </summary>
    void OnMouseUp()
    {
        if (!isEnabled) return;

        if (isOverIt && buttonDelegate != null)
        {
            buttonDelegate.BroadcastMessage("buttonCallBack", gameObject);
        }

        if (buttonNormal != null && isEnabled)
        {
            buttonSpriteRend.sprite = buttonNormal;
        }
		else if (meshRenderer != null && isEnabled)
		{
			meshRenderer.materials[0].color = Color.white;
		}
		isClicked = false;
    }

    /// <summary>
    /// Disabling shows the disabled sprite or a black tint and turns off the collider, so no
    /// further mouse events reach this button until it is re-enabled.
    /// </summary>
    public void setEnabled(bool isEnable)
    {
        isEnabled = isEnable;

        if (!isEnabled)
        {
            if (buttonDisabled != null)
            {
                buttonSpriteRend.sprite = buttonDisabled;
            }
			else if (meshRenderer != null)
			{
				meshRenderer.materials[0].color = Color.black;
			}
        }
        else if (buttonNormal != null)
        {
                buttonSpriteRend.sprite = buttonNormal;
        }
		else if (meshRenderer != null)
		{
			meshRenderer.materials[0].color = Color.white;
		}

		if (buttonCollider != null)
		{
			buttonCollider.enabled = isEnable;
		}
    }
}
