/*
 * A popup that shows one item's icon, name, description and properties next to the element that
 * opened it, or an empty-slot message when there is no item. Initialize positions the bubble,
 * hooks the close button to destroy it and fills the labels. Subclasses reuse UpdateItemSlot to
 * refresh those labels.
 */
using TMPro;
using UnityEngine;

public class ItemDetailBubble : GameBehavior
{
	private const float spawnHeightToFlip = 400;
	private const float yOffset = 175;
	private const float yOffsetFlipped = 490;
	private const float bubbleArrowXOffset = 20f;

	[SerializeField]
	protected SpriteRenderer Icon;

	[SerializeField]
	protected Transform BubbleArrow;

	[SerializeField]
	protected TextMeshPro TitleLabel;

	[SerializeField]
	protected TextMeshPro DescriptionLabel;

	[SerializeField]
	protected TextMeshPro PropertyLabel;

	[SerializeField]
	protected SpriteButton CloseButton;

	[SerializeField]
	protected Sprite EmptySlotSprite;

	public void Initialize(Item item, Transform itemToAlignWith)
	{
		Align(itemToAlignWith);
		this.CloseButton.onTrigger += () => Destroy(this.gameObject);
		UpdateItemSlot(item);
	}

	private void Align(Transform itemToAlignWith)
	{
		// Above a world height of 400 the bubble is placed below the item, with its arrow flipped
		// on both axes and shifted left. Otherwise the bubble sits above the item with its arrow
		// shifted right. In both cases world x is reset to 0.
		if (itemToAlignWith.transform.position.y > spawnHeightToFlip)
		{
			this.transform.localPosition = new Vector3(0, GetComponent<RectTransform>().rect.height * 0.5f - yOffsetFlipped);
			this.transform.position = new Vector3(0, this.transform.position.y);
			BubbleArrow.position = new Vector3(itemToAlignWith.position.x - bubbleArrowXOffset, BubbleArrow.position.y + yOffsetFlipped);
			BubbleArrow.localScale = new Vector3(-1f, -1f, 1f);
		}
		else
		{
			this.transform.localPosition = new Vector3(0, GetComponent<RectTransform>().rect.height * 0.5f + yOffset);
			this.transform.position = new Vector3(0, this.transform.position.y);
			BubbleArrow.position = new Vector3(itemToAlignWith.position.x + bubbleArrowXOffset, BubbleArrow.position.y);
		}
	}

	protected void UpdateItemSlot(Item item)
	{
		if (item == null)
		{
			TitleLabel.text = "No Item equipped";
			DescriptionLabel.text = string.Empty;
			PropertyLabel.text = string.Empty;
			Icon.sprite = EmptySlotSprite;
		}
		else
		{
			TitleLabel.text = item.Name;
			DescriptionLabel.text = item.Description;
			PropertyLabel.text = item.GetPropertyDescription();
			Icon.sprite = item.Icon;
		}
	}
}
