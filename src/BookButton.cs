/*
 * Hooks up one button in the book panel and fills its display. OnClick sends the click to the
 * BookPanel component on the panel named "Panel_Book", and which method it calls depends on
 * button_type. SetItemInfo and SetDungeonInfo store ids on the button and draw its icon or label.
 * The Item and GoDungeon clicks pass the button itself, so the panel reads those stored fields.
 */
using UnityEngine;

public class BookButton : MonoBehaviour
{
    /// <summary>
    /// The switch in OnClick groups these values. The Grade and Type values share one handler per
    /// group, and the clicked value itself is passed on as the selected tab.
    /// </summary>
    public enum ButtonType
    {
        Exit,
        Item,
        GradeAll,
        Grade1,
        Grade2,
        Grade3,
        Grade4,
        Grade5,
        TypeAll,
        TypeHuman,
        TypeAnimal,
        TypeMachine,
        DescClose,
        GoDungeon,
    }

    public ButtonType button_type;
    
    // ItemButton
    public int item_id;
    public int item_number;

    // DungeonButton
    public int dungeon_num;
    public int area_num;

	// Use this for initialization
	void Start()
    {
	
	}

	// Update is called once per frame
	void Update()
    {
		
	}

    /// <summary>
    /// The panels are looked up by name on every click. Exit closes the book and also calls
    /// ShowItemPanel on "Panel_Item" with UseItemType.None and 0.
    /// </summary>
    void OnClick()
    {
        switch (button_type)
        {
            case ButtonType.Exit:
                MonoSingleton<Panels>.instance.GetPanel("Panel_Book").GetComponent<BookPanel>().Exit();
                MonoSingleton<Panels>.instance.GetPanel("Panel_Item").GetComponent<ItemPanel>().ShowItemPanel(UseItemType.None, 0);
                break;

            case ButtonType.GradeAll:
            case ButtonType.Grade1:
            case ButtonType.Grade2:
            case ButtonType.Grade3:
            case ButtonType.Grade4:
            case ButtonType.Grade5:
                MonoSingleton<Panels>.instance.GetPanel("Panel_Book").GetComponent<BookPanel>().ClickGradeTab(button_type);
                break;

            case ButtonType.TypeAll:
            case ButtonType.TypeHuman:
            case ButtonType.TypeAnimal:
            case ButtonType.TypeMachine:
                MonoSingleton<Panels>.instance.GetPanel("Panel_Book").GetComponent<BookPanel>().ClickTypeTab(button_type);
                break;

            case ButtonType.Item:
                MonoSingleton<Panels>.instance.GetPanel("Panel_Book").GetComponent<BookPanel>().ClickItem(this);
                break;

            case ButtonType.DescClose:
                MonoSingleton<Panels>.instance.GetPanel("Panel_Book").GetComponent<BookPanel>().DescClose();
                break;

            case ButtonType.GoDungeon:
                MonoSingleton<Panels>.instance.GetPanel("Panel_Book").GetComponent<BookPanel>().GoDungeon(this);

                break;
        }
    }

    /// <summary>
    /// The grade comes from DataTable and sets both the icon's grade and the name colour. The count
    /// is shown only when it is positive, so a count of 0 hides the number. The button is
    /// deselected at the end.
    /// </summary>
    public void SetItemInfo(int item_id, int item_number)
    {
        this.item_id = item_id;
        this.item_number = item_number;
        int grade = MonoSingleton<DataTable>.instance.GetItemGrade(item_id);

        IconInfo icon = transform.Find("Icon").GetComponent<IconInfo>();
        icon.SetIcon(item_id);
        icon.SetGrade(grade);

        if (item_number > 0)
        {
            icon.EnableNumber(true);
            icon.SetNumber(item_number);
        }
        else
        {
            icon.EnableNumber(false);
        }

        UILabel name = transform.Find("item_name").GetComponent<UILabel>();
        name.text = MonoSingleton<DataTable>.instance.GetItemName(item_id);
        name.color = GameProperty.GetGradeColor(grade);

        Select(false);
    }

    /// <summary>
    /// Turns the child "Select" object on or off to mark the current choice.
    /// </summary>
    public void Select(bool select)
    {
        transform.Find("Select").gameObject.SetActive(select);
    }

    public void SetDungeonInfo(int dungeon_num, int area_num)
    {
        this.dungeon_num = dungeon_num;
        this.area_num = area_num;

        // For example, dungeon 2 and area 3 give "Chap. 2 - 3".
        transform.Find("Label").GetComponent<UILabel>().text = "Chap. " + dungeon_num + " - " + area_num;
    }
}
