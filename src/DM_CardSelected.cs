using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Row of full card previews; a tap opens the card or its background story depending on where it
/// lands.
/// </summary>
public class DM_CardSelected : MonoBehaviour
{
    public GameObject cardPreview;

    // Container of all the cards

    List<GameObject> cards;  

    int cardsTotal;    

    public AudioClip scrollSound;           // The audioclip played when popping a card and dragging it

    public DM_CardSelected()
    {

    }

    public DM_CardSelectedScroll scroll { get; private set; }
    
    // Use this for initialization
    void Start()
    {
        cardsTotal = 0;
        cards = new List<GameObject>();
        scroll = GetComponent<DM_CardSelectedScroll>();
        scroll.SetReceiver(DeckManager.instance);
        scroll.SetOnScrollDelegate(DeckManager.instance.OnScroll);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnMouseDown()
    {

    }

    public void OnMouseUp()
    {
        // Eliminate GUI InputTouches (such as the features button)
        if (IsAUIObjectTouched())
        {
            return;
        }
        if (!scroll.isScrollStarted())
        {
            GameObject touchedElement = scroll.GetTouchedElement();
            if (touchedElement != null)
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // Check if the click is done on the card image
                Transform cardImage = touchedElement.transform.FindChild("Image Card");
                // The card art opens the card itself; the story thumb opens its story instead.
                if (DeckManager.instance.isInside(cardImage, mousePos))
                {
                    DeckManager.instance.showSelectedCard(int.Parse(touchedElement.name));
                }
                else
                {
                    // Check if the click is done on the secret files image
                    Transform secretFilesImage = touchedElement.transform.FindChild("Image Secret Files");
                    if (DeckManager.instance.isInside(secretFilesImage, mousePos))
                    {
                        CardData card = CardManager.instance.getCard(int.Parse(touchedElement.name));
                        DeckManager.instance.showSelectedCardLoreWithData(card);
                    }
                }
            }
        }
    }

    public void AddCard(int cardId)
    {
        CardData cardData = CardManager.instance.getCard(cardId);

        if (cardData == null)
            return;

        GameObject card = (GameObject)Instantiate(cardPreview);
        card.GetComponent<DM_Card>().SetCardData(cardData);
        card.transform.SetParent(this.gameObject.transform);
        card.name = cardData.index.ToString();

        Vector3 pos = this.gameObject.transform.position;
        // Previews are laid out without spacing, one card width apart.
        pos.x += cardsTotal * scroll.cardSize;
        card.transform.position = pos;
        // Loading runs after positioning and naming so the preview has its final index.
        card.GetComponent<DM_Card>().AutoLoad();
        cardsTotal++;

        cards.Add(card);
    }


    public void Clear()
    {
        while (scroll.gameObject.transform.childCount > 0)
        {
            GameObject obj = scroll.gameObject.transform.GetChild(0).gameObject;
            obj.transform.SetParent(null);
            Destroy(obj);
        }

        cardsTotal = 0;
        cards.Clear();
    }

    public void Resize()
    {
        scroll.Layout(false);
    }

    public bool isScrolling()
    {
        return scroll.isScrollStarted();
    }

    /// <summary>
    /// True only when the pointer is over UI and the selected UI object sits under the object named
    /// Canvas.
    /// </summary>
    bool IsAUIObjectTouched()
    {
        // Get the EventSystem
        EventSystem eventSystem = UnityEngine.EventSystems.EventSystem.current;
        // Check if the mouse is on a UI object
        if (!eventSystem.IsPointerOverGameObject())
        {
            return false;
        }
        // Check if a UI is selected
        if (!eventSystem.currentSelectedGameObject)
        {
            return false;
        }
        // Finally, check if this is the canvas we are looking for
        GameObject canvasObject = GameObject.Find("Canvas");
        if (canvasObject == null)
        {
            return false;
        }
            
        Canvas canvas = canvasObject.GetComponent<Canvas>();
        if (eventSystem.currentSelectedGameObject.transform.IsChildOf(canvas.transform))
        {
            return true;
        }
        return false;
    }
}
