/*
 * Static helpers that convert speeds between two units, build a nickname from an id, produce
 * lowercase hex MD5 digests, and encrypt or decrypt strings with Rijndael into a web-safe Base64
 * form. Encode and Decode must stay mirrored: they use the same key from Constants.ENC_SALT, the
 * same mode, padding and sizes, and Decode undoes Encode's character substitution before decoding.
 */
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using System.Text;
using System;
using System.Security.Cryptography;

/// <summary>
/// Json Object를 string으로 변환할 수 있다.
/// </summary>
public class ConvertUtil
{
	/// <summary>
	/// All three hash methods share this one instance.
	/// </summary>
	static MD5 md5 = System.Security.Cryptography.MD5.Create();
	
	public static float ConvertSpeedH2M( float _kmsSpeed )
	{
		// Multiplies by 1/30, so 60 becomes 2; ConvertSpeedM2H applies the inverse and turns 2
		// back into 60.
		return _kmsSpeed * 4f / 120f;
	}
	
	public static float ConvertSpeedM2H( float _blockSpeed )
	{
		return 120f * _blockSpeed / 4f;
	}
	
	public static string CreateNick( string pid )
	{
		// The pid needs at least 4 characters, or Substring throws ArgumentOutOfRangeException;
		// for example, "abcdef12" gives "User#abcef12".
		return "User#" + pid.Substring( 0, 3 ) + pid.Substring( pid.Length - 4 );	
	}
	
	/// <summary>
	/// Md5 해쉬를 생성하여 소문자로 뱉어주는 함수
	/// </summary>
	public static string MD5(System.IO.Stream _stream)
	{
		// BitConverter produces uppercase pairs such as "AB-CD"; removing the dashes and
		// lowercasing gives 32 lowercase hex characters. The stream is hashed from its current
		// position.
		return BitConverter.ToString ( md5.ComputeHash ( _stream ) ).Replace ( "-", string.Empty ).ToLower ( );
	}
	public static string MD5(string _str)
	{
		return BitConverter.ToString ( md5.ComputeHash ( Encoding.UTF8.GetBytes( _str ) ) ).Replace ( "-", string.Empty ).ToLower ( );
	}
	
	public static string MD5Sum(string input)
	{
	   return BitConverter.ToString ( md5.ComputeHash ( Encoding.UTF8.GetBytes( input ) ) ).Replace ( "-", string.Empty ).ToLower ( );
	}
	
	/// <summary>
	/// String 문자열을 암호화한다.
	/// </summary>
	public static string Encode( string _str )
	{
		RijndaelManaged tdes = new RijndaelManaged();
		
		tdes.Mode = CipherMode.ECB;
		tdes.Padding = PaddingMode.PKCS7;
		tdes.KeySize = 256;
		// A 256-bit block size is set alongside the 256-bit key, and Decode must use exactly these
		// settings to read the output back.
		tdes.BlockSize = 256;
		tdes.Key = Constants.ENC_SALT;
		
		ICryptoTransform ict = tdes.CreateEncryptor( );
		
		byte[] _bytes = Encoding.UTF8.GetBytes ( _str );
		
		byte[] _resBytes = ict.TransformFinalBlock( _bytes , 0 , _bytes.Length );
	
		string _resEncoded =  Convert.ToBase64String( _resBytes , 0 , _resBytes.Length ); 

		// Makes the Base64 text web-safe by mapping '+' to '-', '/' to '_' and the '=' padding to
		// ','.
		return _resEncoded.Replace('+', '-').Replace('/', '_').Replace('=', ',');
	}
	
	/// <summary>
	/// String 문자열을 복호화한다.
	/// </summary>
	public static string Decode( string _str )
	{
		RijndaelManaged tdes = new RijndaelManaged();
		
		tdes.Mode = CipherMode.ECB;
		tdes.Padding = PaddingMode.PKCS7;
		tdes.KeySize = 256;
		tdes.BlockSize = 256;
		tdes.Key = Constants.ENC_SALT;
		
		ICryptoTransform ict = tdes.CreateDecryptor( );
		
		// Reverses Encode's mapping; this must happen first, because FromBase64String rejects '-',
		// '_' and ','.
		_str = _str.Replace ( "-" , "+" ).Replace( "_" , "/" ).Replace ( "," , "=" );
		
		byte[] _bytes = Convert.FromBase64String ( _str );

		// Strips the PKCS7 padding; input made with another key or settings fails here with a
		// CryptographicException.
		byte[] _resEncoded = ict.TransformFinalBlock( _bytes , 0 , _bytes.Length );
		
		string _resString = Encoding.UTF8.GetString ( _resEncoded );
			
		return _resString;
	}	

	/// <summary>
	/// Json Object를 base64 형태로 변환해주는 함수이다.
	/// </summary>
	/// <param name="_json">
	/// A <see cref="Json"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.String"/>
	/// </returns>
	public static string JsonToBase64( Dictionary< string, object > _json)
	{
		// Serializes with MiniJSON, then applies the same web-safe Base64 mapping as Encode,
		// without encrypting.
		return StringToWebSafeBase64 ( Json.Serialize ( _json ) );
	}	
	
	public static string StringToWebSafeBase64( string _str )
	{
		byte[] _bytes = UTF8Encoding.UTF8.GetBytes ( _str );
		
		return Convert.ToBase64String ( _bytes , 0 , _bytes.Length ).Replace('+', '-').Replace('/', '_').Replace('=', ',');
	}
	
	/// <summary>
	/// Base64 문자열을 웹세이프 Base64 문자열로 변환
	/// </summary>
	public static string Base64ToWebSafeBase64( string _b64 )
	{
		return _b64.Replace('+', '-').Replace('/', '_').Replace('=', ',');
	}
}
