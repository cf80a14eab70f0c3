/*
 * A panel whose open state is kept in its Animator's IsOpen bool, with helpers that deactivate
 * this object or another one found by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    Animator _animator;    
    /// <summary>
    /// The property reads and writes the Animator parameter directly, so Awake must have cached the
    /// Animator first.
    /// </summary>
    public bool IsOpen
    {        
        get { return _animator.GetBool("IsOpen"); }
        set { _animator.SetBool("IsOpen", value); }
    }

    public void Awake()
    {
        _animator = GetComponent<Animator>();
        RectTransform objRectTransform = GetComponent<RectTransform>();
        // Zeroing both offsets makes the rect fill exactly the area its anchors define.
        objRectTransform.offsetMax = objRectTransform.offsetMin = new Vector2(0, 0);
    }    

    public void ResetObject()
    {
        this.gameObject.SetActive(false);
    }

    public void DisableObject(string gameObjectName)
    {
        var disabledObject = GameObject.Find(gameObjectName);

        // If no active object has that name, Find returns null and the call does nothing.
        if (disabledObject != null && disabledObject.activeSelf == true)
        {
            disabledObject.SetActive(false);
        }
    }
}
