using VallezaFramework;
using UnityEngine;

public class QRCodeAddToEntity : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This object needs an EntityItem. It is registered before the QRCode entity is hidden.
        transform.GetComponent<EntityItem>().AddToEntityList();
        EntityFrameComponent.Instance.DisplayEntity(false,"QRCode");
    }

    private void OnDestroy()
    {
        Debug.Log("被摧毁了");
    }
}
