/// <summary>
/// Payload of the inventory drop event; ItemDroppedOn is null when the drop hit no tagged object.
/// </summary>
public class DropEventParameters
{
  public DropEventParameters(GameItem itemDropped, GameItem itemDroppedOn)
  {
    ItemDropped = itemDropped;
    ItemDroppedOn = itemDroppedOn;
  }

  public GameItem ItemDropped;
  public GameItem ItemDroppedOn;
}
