/*
 * Loads text tables from Resources. LoadCSV parses a CSV asset into rows and fields, either whole
 * or one column per row. LoadXMLText reads one attribute per child element for the current
 * language.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;

public class String_Reader{

	/// <summary>
	/// Splits on commas followed by an even number of quotes, so commas inside quotes stay. For
	/// example, a,"b,c",d gives a, b,c and d once the quotes are removed.
	/// </summary>
	static string pattern = ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))";

	public static string[,] LoadCSV(string sFilePath)
	{
		// Resources 폴더내의 파일을 string 형태로 읽어들입니다.
		TextAsset textAsset = Resources.Load<TextAsset>(sFilePath);

		string csv = textAsset.ToString();

		// 개행문자를 기준으로 잘라와 각 라인을 배열로 저장합니다.
		string[] arrLines = csv.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

		string[,] arrValues = null;
		for (int i = 0; i < arrLines.Length; i++) {
			string[] values = System.Text.RegularExpressions.Regex.Split (arrLines [i].Substring(0, arrLines[i].Length), pattern);
			if (i == 0) {
				// The table is sized from the first row's field count, so a later row with more
				// fields throws.
				arrValues = new string[arrLines.Length, values.Length];
			}
			for (int j = 0; j < values.Length; j++) {
				arrValues [i, j] = values [j].Replace ("\"", string.Empty);
			}
		}

		return arrValues;
	}

	public static string[] LoadCSV(string sFilePath, int language)
	{
		// Resources 폴더내의 파일을 string 형태로 읽어들입니다.
		TextAsset textAsset = Resources.Load<TextAsset>(sFilePath);

		string csv = textAsset.ToString();

		// 개행문자를 기준으로 잘라와 각 라인을 배열로 저장합니다.
		string[] arrLines = csv.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

		string[] arrValues = new string[arrLines.Length];

		for (int i = 0; i < arrLines.Length; i++) {
			string[] values = System.Text.RegularExpressions.Regex.Split (arrLines [i].Substring(0, arrLines[i].Length), pattern);

			// Every line, including a trailing empty one, must have a field at the language
			// column.
			arrValues [i] = values [language].Replace ("\"", string.Empty);
		}

		return arrValues;
	}

	public static List<LocalizationText> LoadXMLText(string fileName)
	{
		List<LocalizationText> myLt = new List<LocalizationText> ();

		XmlDocument xDoc = new XmlDocument();
		// A null resolver stops the parser from resolving external resources.
		xDoc.XmlResolver = null;

		TextAsset bindata = (TextAsset)Resources.Load ("Text/"+fileName, typeof(TextAsset));
		xDoc.LoadXml(bindata.text);

		XmlElement xRoot = xDoc [fileName];
		string language=string.Empty;

		// Languages 0, 1 and 2 select the kr, en and jp attributes.
		switch (Global.Language) {
		case 0:
			language = "kr";
			break;
		case 1:
			language = "en";
			break;
		case 2:
			language = "jp";
			break;
		}


		foreach (XmlElement xNode in xRoot.ChildNodes) {

			LocalizationText lText = new LocalizationText ();

			lText.text = xNode.GetAttribute(language);

			myLt.Add (lText);
		}

		return myLt;
	}
}
