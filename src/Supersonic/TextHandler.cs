/*
 * Builds the table of translated strings for one language from a tab-separated file and answers
 * lookups by label. A heading row names the languages, and the chosen name picks the column to
 * read. Each row whose lower-cased key ends in "mess" then adds one entry through AddToken.
 * Entries are held in a list of dictionaries of at most 256 each, and GetToken searches them in
 * order.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;


namespace Supersonic
{
	public static class TextHandler
	{
		static Dictionary<string, string> m_Dictionary = null;
		static List<Dictionary<string,string>> m_DictionaryList = null;
		 static Dictionary<string,string> m_LastDictionary = null;

		public static int NumberOfLanguages = 0;
		/// <summary>
		/// Holds names from the heading row in column order; slot i maps to value column i+1.
		/// </summary>
		public static string [] languagenames = new string[20];
		public static bool isReady { get { return m_Dictionary != null; } }


		/// <summary>
		/// A null asset falls back to the "TGtext" text asset under Resources. Without a heading
		/// row, the first value column is used. The split drops empty cells, so a blank translation
		/// shifts later columns left.
		/// </summary>
		public static void SetUpTextFile(TextAsset file,string language){
			int language_index = 1;
			m_Dictionary= new Dictionary<string,string>();
			m_DictionaryList= new List<Dictionary<string,string>> (1);
			m_LastDictionary = null;
			if (file == null) {
				file = Resources.Load ("TGtext", typeof(TextAsset)) as TextAsset;
			}
			string [] pathLines = TextUtils.Lines (file.text);
			int heading_found =0;
			foreach (string line in pathLines){
				if (line.StartsWith("//") ==true)
						continue;
				string [] wordArray = line.Split( new char[1] {'\t'}, StringSplitOptions.RemoveEmptyEntries );
				if(wordArray.Length>1)
					{
						string trimmmedString =null;
					if(heading_found==0 ){
						// The heading row lists names up to the first cell that parses as an
						// integer. Example: "langageheadingsMess\tEnglish\tFrench\t1" gives two
						// languages, and "French" selects column 2; a name not in the list keeps
						// column 1. This row's own key ends in "mess", so it is also stored as an
						// entry.
						if(wordArray[0]=="langageheadingsMess"){
							NumberOfLanguages =0;
							bool stillto_find =true;
							while(stillto_find){
								string val_from_file = wordArray[NumberOfLanguages+1];
								int test =0;
								if(int.TryParse(val_from_file,out test)){
									stillto_find= false;
								}else{
									languagenames[NumberOfLanguages] = val_from_file;
									NumberOfLanguages++;
								}
							}
							for(int i =0;i<NumberOfLanguages;i++){
								if(languagenames[i] ==language){
									language_index =i+1;
								}
							}
							heading_found =1;
						}
					}
						trimmmedString = wordArray[0].ToLower();
					if(trimmmedString.EndsWith("mess") ==false )
						continue;
					
					// A row with too few cells for the chosen column stores the fallback text
					// "TEXT ERROR".
					if(wordArray.Length<=language_index){
						AddToken(trimmmedString, "TEXT ERROR");
					}else{
						AddToken(trimmmedString,wordArray[language_index]);
					}
						
					}
				}
		}

		/// <summary>
		/// Parses the same way as the TextAsset overload, except that the heading key is
		/// "languagefilenames". That key does not end in "mess", so the heading row is never
		/// stored.
		/// </summary>
		public static void SetUpTextFile(string filetext,string language){
			int language_index = 1;
			m_Dictionary= new Dictionary<string,string>();
			m_DictionaryList= new List<Dictionary<string,string>> (1);
			m_LastDictionary = null;
			string [] pathLines = TextUtils.Lines (filetext);
			int heading_found =0;
			foreach (string line in pathLines){
				if (line.StartsWith("//") ==true)
					continue;
				string [] wordArray = line.Split( new char[1] {'\t'}, StringSplitOptions.RemoveEmptyEntries );
				int length = wordArray.Length;
				if(length>1)
				{
					string trimmmedString =null;
					if(heading_found==0 ){
						if(wordArray[0]=="languagefilenames"){
							NumberOfLanguages =0;
							bool stillto_find =true;
							while(stillto_find){
								string val_from_file = wordArray[NumberOfLanguages+1];
								int test =0;
								if(int.TryParse(val_from_file,out test)){
									stillto_find= false;
								}else{
									languagenames[NumberOfLanguages] = val_from_file;
									NumberOfLanguages++;
								}
							}
							for(int i =0;i<NumberOfLanguages;i++){
								if(languagenames[i] ==language){
									language_index =i+1;
								}
							}
							heading_found =1;
						}
					}
					trimmmedString = wordArray[0].ToLower();
					if(trimmmedString.EndsWith("mess") ==false )
						continue;
					if(length<=language_index){
						AddToken(trimmmedString, "TEXT ERROR");
					}else{
						AddToken(trimmmedString,wordArray[language_index]);
					}
					
				}
			}
		}
		/// <summary>
		/// Lookups are case-insensitive, and an unknown label returns "@@@@".
		/// </summary>
		public static string GetString(string label){

			string receivedToken= GetToken (label.ToLower());
			if (receivedToken==null) {
				receivedToken="@@@@";

			}
			return receivedToken;
		}
		public static IEnumerator WaitUntilReady(){
			while(!isReady)
			{
				yield return null;
			}
		}
		static void AddToken( string key, string token )
		{
			// A new chunk starts once the current one holds 256 entries. A key already present in
			// any chunk is ignored, so the first row with a given key wins.
			if (m_LastDictionary == null || m_LastDictionary.Count == 256) {
				m_LastDictionary = new Dictionary<string, string> ();
				m_DictionaryList.Add (m_LastDictionary);
			}
				if (GetToken (key) == null) {
						
			
					// Complete entry is successful; add it to the dictionary
					m_LastDictionary.Add (key, token);
				
				}

		}
		static string GetToken( string key )
		{
			foreach (Dictionary<string,string> dict in m_DictionaryList) {
				if(dict.ContainsKey(key))
				 return dict[key];
			}
			return null;
		}




	
	}
}
