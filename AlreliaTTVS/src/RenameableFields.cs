/*
 * Replaces %word% field codes in text with display names for renamed fields.
 * UpdateRenameableFields rebuilds a shared, case-insensitive map from the renamed-string list of a
 * connected integration, using the built-in default for any supported code the list lacks.
 * ReplaceRenameableFieldCodes then substitutes through that map and leaves unknown codes as they
 * are.
 */
using System;
using System.Collections.Generic;
using TTIntegrationDotNet;
using System.Text.RegularExpressions;

namespace Alrelia.TTVS
{
	public static class RenameableFields
	{
		#region static helper

		private static readonly Dictionary<string, string> _supportedFieldCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
			{"%DFUS_L%", "Issue"},
			{"%DFLS_L%", "issue"},
			{"%DFUP_L%", "Issues"},
		};

		private static readonly Regex _regexFieldCodes = new Regex(@"\%\w+\%", RegexOptions.Compiled);
		private static Dictionary<string, string> _renameableFields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static void ReplaceRenameableFieldCodes(ref string text)
        {
			// Each %word% match is looked up case-insensitively, so "%dfus_l%" hits the "%DFUS_L%"
			// entry, while a code missing from the map is returned unchanged.
			text = _regexFieldCodes.Replace(text, (Match match) =>
			{				
				return _renameableFields.ContainsKey(match.Value) ? _renameableFields[match.Value] : match.Value;
			});
        }

		private static void AddDictionaryEntry(RenamedStringInfoCollection_v1 renameableFields, string keyToAdd, string defaultValue)
		{
			RenamedStringInfo_v1 renamedStringInfo = null;
			if (renameableFields != null)
			{
				// This Tag comparison is exact and case-sensitive, unlike the dictionary lookups.
				Predicate<RenamedStringInfo_v1> predicate = (RenamedStringInfo_v1 r) =>
				{
					// is field the displayed form field code?
					return r.Tag == keyToAdd;
				};
				renamedStringInfo = renameableFields.Find(predicate);
			}

			if (renamedStringInfo != null)
				_renameableFields.Add(keyToAdd, renamedStringInfo.Value);
			else
				_renameableFields.Add(keyToAdd, defaultValue);
		}

        public static void UpdateRenameableFields(TTIntegration_v4 integration)
		{
			_renameableFields.Clear();

			RenamedStringInfoCollection_v1 renameableFields = null;
			try
			{
				if (integration == null || !integration.IsConnected())
					return;

				integration.GetRenamedStringList(ref renameableFields);
			}
			catch (Exception)
			{
				return;
			}
			finally
			{
				// The finally block also runs after the early returns above, so the map is
				// refilled with every supported code, using defaults when no list was fetched.
				foreach (var supportedFieldCode in _supportedFieldCodes)
				{
					AddDictionaryEntry(renameableFields, supportedFieldCode.Key, supportedFieldCode.Value);
				}
			}
        }
        #endregion
    }
}
