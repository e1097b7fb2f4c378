/*
 * Parses one console line into a command word and up to two arguments, then acts on the live
 * scene. Clicks and typing go through NGUI's UICamera and UIInput, touches press and release the
 * mouse with engine frames run in between through RunFor, and show opens a RENNETRAGuiManager
 * field found by reflection. Objects are looked up by name among active transforms, and dump
 * prints the active hierarchy with label texts and sprite names. RunFor has to be assigned before
 * touch or wait is run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace RENNETRA.Host
{
	/// <summary>
	/// The typed commands a player uses in place of a screen: click, type, touch, show, dump.
	/// </summary>
	public static class Commands
	{
		public const string Help = "commands: click NAME [UNDER] | type NAME [TEXT] | touch X Y | show FIELD | dump | wait SECONDS | quit";

		/// <summary>
		/// Runs the engine loop for the given seconds; set by whoever runs the loop.
		/// </summary>
		public static Action<float> RunFor;

		/// <summary>
		/// Runs one command and returns what it prints; quit is the caller's.
		/// </summary>
		public static string Run(string line)
		{
			// Splitting into at most three parts keeps the spaces of the last argument: "type
			// @Input hello world" gives the words type, @Input and "hello world".
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return string.Empty;
			}
			switch (words[0])
			{
				case "click":
					// "click Btn Panel" looks for Btn under the active object named Panel; "click
					// Btn" takes the last active object named Btn.
					GameObject target = words.Length > 2 ? FindUnder(words[2], words[1]) : Find(words[1]);
					if (target == null)
					{
						return "no active object " + words[1];
					}
					UICamera.Click(target);
					return "clicked " + Path(target.transform);
				case "type":
					// An object of that name that carries a UIInput is preferred; only when there
					// is none does any active object of that name stand in.
					GameObject field = words.Length > 1 ? Find(words[1], true) ?? Find(words[1]) : null;
					if (field == null)
					{
						return "no active input " + (words.Length > 1 ? words[1] : string.Empty);
					}
					// With no text word the field's value is set to the empty string.
					field.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
					return "typed into " + Path(field.transform);
				case "touch":
					// touch splits the whole line again on single spaces, so the numbers must be
					// one space apart: "touch 100 200" presses at (100, 200, 0).
					string[] xy = line.Trim().Split(' ');
					Vector3 point = new Vector3(float.Parse(xy[1], CultureInfo.InvariantCulture), float.Parse(xy[2], CultureInfo.InvariantCulture), 0);
					Input.SetMouse(point, true);
					// RunFor ticks at least one frame while the button is down, so the press is
					// seen before the release.
					RunFor(0.1f);
					Input.SetMouse(point, false);
					return "touched " + point;
				case "wait":
					// The invariant culture makes "0.5" mean half a second whatever the machine's
					// locale.
					RunFor(float.Parse(words[1], CultureInfo.InvariantCulture));
					return string.Empty;
				case "show":
					// Looks up a public field by its exact name, e.g. "show guiShop", and reads it
					// from the scene's manager.
					FieldInfo panel = typeof(RENNETRAGuiManager).GetField(words[1]);
					if (panel == null)
					{
						return "no panel " + words[1];
					}
					object value = panel.GetValue(RENNETRAGuiManager.instance);
					// guiWaiting, a plain object, is only activated; the display-name dialog gets
					// the current display name and a callback that hides it again; any other field
					// is shown as a dialog handler with no parameter.
					if (value is GameObject)
						RENNETRAGuiManager.ShowPanel((GameObject)value);
					else if (value is BCDXUIUserDisplayName)
						RENNETRAGuiManager.ShowPanel((BCDXUIUserDisplayName)value, new BCDXUIUserDisplayNameParams
						{
							name = RENNETRAUserAuthenticator.instance.DisplayName,
							finishedCallback = name => RENNETRAGuiManager.HidePanel(RENNETRAGuiManager.instance.guiUserDisplayName)
						});
					else
						RENNETRAGuiManager.ShowPanel((BCDXUIBaseDialogHandler)value);
					return "shown " + words[1];
				case "dump":
					return Dump();
				default:
					return Help;
			}
		}

		/// <summary>
		/// The newest active object of that name (with an input on it, when asked).
		/// </summary>
		public static GameObject Find(string name, bool input = false)
		{
			// Of several active matches the last one FindObjectsOfType returns is taken; with none
			// the result is null.
			return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name && t.gameObject.activeInHierarchy
				&& (!input || t.GetComponents<UIInput>().Length > 0)).Select(t => t.gameObject).LastOrDefault();
		}

		/// <summary>
		/// The child of that name under the active object named parent, made when the scene lacks it.
		/// </summary>
		public static GameObject FindUnder(string parent, string name)
		{
			GameObject root = Find(parent);
			if (root == null)
			{
				return null;
			}
			ComplexMonobehaviour complex = root.GetComponents<ComplexMonobehaviour>().FirstOrDefault();
			// A ComplexMonobehaviour parent resolves the child with its FindChild; otherwise
			// transform.Find is used, and a child missing there throws on .gameObject instead of
			// returning null.
			return complex != null ? complex.FindChild(name) : root.transform.Find(name).gameObject;
		}

		public static string Dump()
		{
			StringBuilder text = new StringBuilder();
			// Each active root starts its own indented tree.
			foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.gameObject.activeInHierarchy))
			{
				Dump(root, 0, text);
			}
			return text.ToString();
		}

		private static void Dump(Transform node, int depth, StringBuilder text)
		{
			// Two spaces per level, so a root's grandchild is indented four spaces.
			text.Append(' ', depth * 2).Append(node.name);
			UILabel label = node.GetComponents<UILabel>().FirstOrDefault();
			if (label != null && !string.IsNullOrEmpty(label.text))
			{
				// Newlines become " / " so each node stays on one output line.
				text.Append(" \"").Append(label.text.Replace("\n", " / ")).Append('"');
			}
			UISprite sprite = node.GetComponents<UISprite>().FirstOrDefault();
			if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			{
				text.Append(" [").Append(sprite.spriteName).Append(']');
			}
			text.AppendLine();
			for (int i = 0; i < node.childCount; i++)
			{
				// Children are tested with activeSelf, and an inactive child leaves out its whole
				// subtree.
				if (node.GetChild(i).gameObject.activeSelf)
				{
					Dump(node.GetChild(i), depth + 1, text);
				}
			}
		}

		private static string Path(Transform node)
		{
			// Joins names from the root down, e.g. GameController/@BtnBack.
			return node.parent == null ? node.name : Path(node.parent) + "/" + node.name;
		}
	}
}
