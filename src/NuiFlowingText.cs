using System;
using UnityEngine;


[AddComponentMenu( "Nui/Controls/Flowing Text" )]
public class NuiFlowingText : NuiMultilineText
{
	public static NuiFlowingText Create( string id, NuiControlRenderer renderer, Vector2 localPosition, float width, string text, Vector2 scale, Color colour, float depth )
	{
		NuiFlowingText flowingText = NuiFlowingText.Create<NuiFlowingText>( id, renderer, localPosition );
		flowingText.Init( width, text, scale, colour, depth );

		return flowingText;
	}

	public static NuiFlowingText Create( string id, NuiControlRenderer renderer, Vector2 localPosition, float width, string text, float scale, Color colour, float depth )
	{
		return NuiFlowingText.Create( id, renderer, localPosition, width, text, new Vector2( scale, scale ), colour, depth );
	}

	public override string text
	{
		get
		{
			return m_UnalteredText;
		}
		set
		{
			if ( m_UnalteredText.Equals( value ) == false )
			{
				m_UnalteredText = value;
				SyncRequired();
			}
		}
	}

	protected string m_UnalteredText = "";

	public float width
	{
		get
		{
			return m_Size.x;
		}
		set
		{
			if ( value > 0.0f && value != m_Size.x )
			{
				m_Size.x = value;
				SyncRequired();
			}
		}
	}

	protected string CreateMultilineText( string text )
	{
		// Split by spaces.
		string[] words = text.Split( new char[] { ' ' } );
		int wordCount = words.Length;

		string newText = "";
		string currentLine = "";
		int i = 0;
		
		while ( i < wordCount )
		{
			string newWord = words[ i ];

			// Handle multiple consecutive spaces.
			if ( newWord.Length == 0 )
			{
				newWord = " ";
			}
			
			// Track length of current line.
			int currentLineLength = currentLine.Length;
			
			// Create new line text with this new word.
			if ( currentLine.Length > 0 || newWord != " " )
			{
				currentLine += newWord;
				currentLine += " ";
			}
			
			// Check dimensions.
			bool wordOk = true;
			
			if ( currentLineLength == 0 && currentLine.Length > 0 )
			{
				wordOk = false;
			}
			
			// Check dimensions.
			float width = NuiText.TextWidth( currentLine, m_Renderer.fontSheet, m_Scale.x, m_CharacterSpacing );
			
			// Create next-line breaking conditions.
			bool nextLine = false;
			
			if ( wordOk && width > m_Size.x )
			{
				// Remove word.
				currentLine = currentLine.Substring( 0, currentLineLength );
				
				// New line.
				nextLine = true;
			}
			else
			{
				// Next word.
				i++;
							
				// Is this the last word?
				if ( i == wordCount )
				{
					nextLine = true;
				}
			}
			
			// Store line and create a new line.
			if ( nextLine )
			{
				currentLine = currentLine.Trim();
				
				// Add this line.
				newText += currentLine;
				newText += "\n";
				
				// New empty line.
				currentLine = "";
			}
		}

		return newText;
	}

	protected override void Sync()
	{
		// Create multiline text.
		base.text = CreateMultilineText( m_UnalteredText );

		// Base sync.
		base.Sync();
	}

	protected void Init( float width, string text, Vector2 scale, Color colour, float depth )
	{
		Init( "", scale, colour, depth );
		this.width = width;
		this.text = text;
		
		// Sync.
		SyncRequired( false );
	}
}
