/*
 * Unity component that only holds Inspector-assigned UI references for a purchasable coin offer:
 * coin, price and value texts, plus ad-free and sale tag objects.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class PurchaseableItem : MonoBehaviour
{
    #region previous
    [SerializeField]
    public Text _CoinsText;

    [SerializeField]
    public Text _CoinsPrice;

    [SerializeField]
    public Text _CoinsValue;

    [SerializeField]
    public GameObject AdsFreeTag;

    [SerializeField]
    public GameObject SaleTag;
    #endregion

    private void Start()
    {

    }

    private void Update()
    {

    }
}
