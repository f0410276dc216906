/*
 * Creates and hands out the objects drawn on the board: one player block, two hint markers, and
 * four lists of blocks, one for each orientation with length 2 or 3. Init must run first, since
 * every getter uses the objects and lists it builds. A block is taken when GetBlock activates it
 * and returns to the pool when anything deactivates it, as Clear does for all of them. A
 * ChangeTheme event destroys the four lists and refills them from the new theme's prefabs, and
 * UpdatePlayer does the same for the player block.
 */
using System.Collections.Generic;
using Qualetro;
using UnityEngine;

public class GameBlockPool : MonoBehaviour
{
  /// <summary>
  /// Each list starts with this many inactive blocks. GetBlock grows a list beyond it when needed,
  /// and a theme change rebuilds it at this size.
  /// </summary>
  private readonly int DEFAULT_BLOCK_POOL_SIZE = 5;
  [SerializeField] private GameObject hintBlockPrefab_2;
  [SerializeField] private GameObject hintBlockPrefab_3;

  private BlockTheme blockTheme = BlockTheme.none;

  private GameObject player;
  private GameObject hintObj_2;
  private GameObject hintObj_3;
  private List<GameObject> blockH2List;
  private List<GameObject> blockH3List;
  private List<GameObject> blockV2List;
  private List<GameObject> blockV3List;

  public void Init(BlockTheme _blockTheme)
  {
    blockTheme = _blockTheme;

    Qualetro.EventBusSystem.EventBus.Subscribe<GameEventType>(OnGameEvent);

    CreatePlayerBlock();
    CreateHintBlock();
    CreateBlocks();
  }

  public GameObject GetPlayerBlock()
  {
    player.SetActive(true);
    return player;
  }

  public GameObject GetHintBlock_2()
  {
    return hintObj_2;
  }

  public GameObject GetHintBlock_3()
  {
    return hintObj_3;
  }

  public GameObject GetBlock(BlockOrientation.Orientation _orientation, int _length)
  {
    List<GameObject> list = null;

    if (_orientation == BlockOrientation.Orientation.Horizontal)
    {
      // Any length other than 2 picks the length-3 list, so a length of 4 gets a length-3 block.
      if (_length == 2) list = blockH2List;
      else list = blockH3List;
    }
    else
    {
      if (_length == 2) list = blockV2List;
      else list = blockV3List;
    }

    GameObject obj = null;
    // Takes the first inactive entry. When every block in the list is active, for example all five
    // horizontal length-2 blocks, a sixth is made, added and returned, and the list keeps six from
    // then on.
    var index = list.FindIndex((e) => !e.activeSelf);
    if (index == -1)
    {
      obj = CreateBlock(_orientation, _length);
      list.Add(obj);
    }
    else
    {
      obj = list[index];
    }

    obj.SetActive(true);
    return obj;
  }

  public void Clear()
  {
    // Hints are never deactivated, only moved back to the point where CreateHintBlock parks them.
    hintObj_2.transform.position = new Vector3(500f, 500f, 1f);
    hintObj_3.transform.position = new Vector3(500f, 500f, 1f);
    player.SetActive(false);

    for (int i = 0; i < blockH2List.Count; i++) blockH2List[i].SetActive(false);
    for (int i = 0; i < blockH3List.Count; i++) blockH3List[i].SetActive(false);
    for (int i = 0; i < blockV2List.Count; i++) blockV2List[i].SetActive(false);
    for (int i = 0; i < blockV3List.Count; i++) blockV3List[i].SetActive(false);
  }

  public void UpdatePlayer()
  {
    // The new player stays inactive until GetPlayerBlock is called, and anyone still holding the
    // old reference keeps a destroyed object.
    ClearPlayerBlock();
    CreatePlayerBlock();
  }

  private void ClearAllBlocks()
  {
    ClearBlocks(blockH2List);
    ClearBlocks(blockH3List);
    ClearBlocks(blockV2List);
    ClearBlocks(blockV3List);
  }

  private void CreatePlayerBlock()
  {
    GameObject playerPrefab = GameManager.instance.GetPlayerPrefab(UserStorage.CurPlayer);
    player = GameObject.Instantiate(playerPrefab);
    player.SetActive(false);
  }

  private void CreateHintBlock()
  {
    hintObj_2 = GameObject.Instantiate(hintBlockPrefab_2);
    hintObj_2.transform.position = new Vector3(500f, 500f, 1f);
    // Order -1 draws the hint behind sprites left at the default order 0 on the same sorting
    // layer.
    hintObj_2.GetComponent<SpriteRenderer>().sortingOrder = -1;

    hintObj_3 = GameObject.Instantiate(hintBlockPrefab_3);
    hintObj_3.transform.position = new Vector3(500f, 500f, 1f);
    hintObj_3.GetComponent<SpriteRenderer>().sortingOrder = -1;
  }

  private void CreateBlocks()
  {
    blockH2List = new List<GameObject>(DEFAULT_BLOCK_POOL_SIZE);
    for (int i = 0; i < DEFAULT_BLOCK_POOL_SIZE; i++)
      blockH2List.Add(CreateBlock(BlockOrientation.Orientation.Horizontal, 2));

    blockH3List = new List<GameObject>(DEFAULT_BLOCK_POOL_SIZE);
    for (int i = 0; i < DEFAULT_BLOCK_POOL_SIZE; i++)
      blockH3List.Add(CreateBlock(BlockOrientation.Orientation.Horizontal, 3));

    blockV2List = new List<GameObject>(DEFAULT_BLOCK_POOL_SIZE);
    for (int i = 0; i < DEFAULT_BLOCK_POOL_SIZE; i++)
      blockV2List.Add(CreateBlock(BlockOrientation.Orientation.Vertical, 2));

    blockV3List = new List<GameObject>(DEFAULT_BLOCK_POOL_SIZE);
    for (int i = 0; i < DEFAULT_BLOCK_POOL_SIZE; i++)
      blockV3List.Add(CreateBlock(BlockOrientation.Orientation.Vertical, 3));
  }

  private GameObject CreateBlock(BlockOrientation.Orientation _orientation, int _length)
  {
    GameObject blockPrefab = GameManager.instance.GetBlockPrefab(blockTheme, _orientation, _length);
    GameObject block = GameObject.Instantiate(blockPrefab);
    block.SetActive(false);

    return block;
  }

  private void ClearPlayerBlock()
  {
    if (null != player)
    {
      GameObject.Destroy(player);
      player = null;
    }
  }

  private void ClearBlocks(List<GameObject> _blocks)
  {
    for (int i = 0; i < _blocks.Count; i++)
    {
      GameObject.Destroy(_blocks[i]);
    }

    // This nulls only the local parameter; the field still points at the emptied list until
    // CreateBlocks assigns a new one.
    _blocks.Clear();
    _blocks = null;
  }

  private void OnGameEvent(GameEventType _e, object _param)
  {
    switch (_e)
    {
      case GameEventType.ChangeTheme:
        // _param must be a boxed int or BlockTheme; any other boxed type, such as a long, throws
        // InvalidCastException at the unboxing cast.
        blockTheme = (BlockTheme)(int)_param;

        // Blocks on the board are destroyed too, so references that callers hold become dead. The
        // player and hints are untouched.
        ClearAllBlocks();
        CreateBlocks();
        break;
    }
  }
}
