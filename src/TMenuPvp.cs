/*
 * Shows one page object at a time. Enabling resets the page index to 0, lclick and rclick step it
 * with wrap-around, and openPage activates only the chosen page and takes its title from menu text
 * keyed by the page's name.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TMenuPvp : MonoBehaviour
{
  public GameObject[] pages;
  public Text page_title;
  private int page;

  public TMenuPvp()
  {
  }

  public virtual void Start()
  {
  }

  /// <summary>
  /// pages needs at least one element; with an empty array, pages[0] throws here.
  /// </summary>
  public virtual void OnEnable()
  {
    page = 0;
    openPage(pages[page]);
  }

  public virtual void openPage(GameObject p)
  {
    page_title.text = Lang.menu("pvp_tabs").Get(p.name).value();

    for (int a = 0; a < pages.Length; ++a) pages[a].SetActive(pages[a] == p);
  }

  public virtual void lclick()
  {
    page = page - 1;
    if (page < 0) page = pages.Length - 1;
    openPage(pages[page]);
  }

  public virtual void rclick()
  {
    page = page + 1;
    if (page >= pages.Length) page = 0;
    openPage(pages[page]);
  }

  public virtual void Update()
  {
  }

  public virtual void Main()
  {
  }
}
