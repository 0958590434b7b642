/*
 * Parses a logic-operation element of the safety controller configuration XML into a tree of
 * signals and prints it as a boolean formula. An operation built from XML has a result signal and
 * input signals, which start as name-only leaves with null type and null Inputs. TryMerge splices
 * another operation in where an input names that operation's result, so repeated merges nest
 * expressions. GetInputsString and ToString then walk the tree recursively.
 */
namespace VisualSafeMove2Configurations.Report {
  using System.Collections.Generic;
  using System.Linq;
  using System.Text.RegularExpressions;
  using System.Xml.Linq;

  internal class Operation {
    static XName ResultantName = XName.Get("Resultant", "urn:abb-robotics-safety-controller-configuration");
    static XName ActuatorName = XName.Get("Actuator", "urn:abb-robotics-safety-controller-configuration");

    readonly string type;
    public readonly Operation Result;
    public readonly List<Operation> Inputs;

    public string Name { get; }

    public Operation() {}

    public Operation(string name) {
      Name = name;
    }

    public Operation(XElement element) {
      Name = element.Attribute("name")?.Value;
      // Digits are stripped from the operator type, so an optype of "AND2" is printed as "AND".
      type = RemoveDigits(element.Attribute("optype")?.Value);
      // If there is no Resultant child, the whole chain yields null and the result signal has a
      // null name.
      Result = new Operation(element.Element(ResultantName)?.Attribute("sigName").Value);
      Inputs = element.Elements(ActuatorName)
        .Select(x => new Operation(x.Attribute("sigName")?.Value))
        .ToList();
    }

    /// <summary>
    /// Every input whose name equals the other operation's result name is replaced, not just the
    /// first. The return value tells the caller whether the operation was placed anywhere.
    /// </summary>
    public bool TryMerge(Operation operation) {
      bool match = false;
      for (int i = 0; i < Inputs.Count; i++) {
        if (Inputs[i].Name == operation.Result.Name) {
          match = true;
          Inputs[i] = operation;
        }
      }
      return match;
    }

    public string GetInputsString() {
      // A leaf prints its own name. For example, an AND node with leaf inputs A and B prints "(A
      // AND B)", and an INV node over A prints "NOT(A)".
      if (type == "INV") return Inputs == null ? Name : $"NOT({Inputs[0].GetInputsString()})";
      if (type == "EDGE") return Inputs == null ? Name : $"EDGE({Inputs[0].GetInputsString()},{Inputs[1].GetInputsString()})";
      return Inputs == null ? Name : "(" + string.Join($" {type} ", Inputs.Select(x => x.GetInputsString())) + ")";
    }

    public override string ToString() {
      if (type == "INV" || type == "EDGE") return GetInputsString();
      // INV and EDGE print only their formula, while other types name their result signal and
      // join the expanded inputs by the operator.
      return $"{Result.Name} := {string.Join($" {type} ", Inputs.Select(x => x.GetInputsString()))}";
    }

    static string RemoveDigits(string key) {
      return key == null ? null : Regex.Replace(key, @"\d", "");
    }
  }
}
