/*
 * PropertyAttribute holding one label string given to its constructor.
 */
using UnityEngine;


public class NameInInspector : PropertyAttribute
{ 
  public string label;

  public NameInInspector (string label)
  {
    this.label = label;
  }

}
