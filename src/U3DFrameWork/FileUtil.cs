/*
 * Shared helper for UTF-8 text conversion and file loading. readFile returns a file's bytes from
 * disk, and createWithTextAsset loads a TextAsset from Resources, giving null when none exists at
 * that path.
 */
using UnityEngine;
using System.IO;
using System.Text;


namespace U3DFrameWork
{
	public class FileUtil 
	{
		public FileUtil () { }
		
		~FileUtil () {}
		public static FileUtil gSharedFileUtil = null;

		public string getStringFromByteArrayConvertUTF8 ( byte[] _b_array ) {

			return Encoding.UTF8.GetString ( _b_array );

		}

		public byte[] getByteArrayFromStringConvertUTF8 ( string _str ) {

			return Encoding.UTF8.GetBytes ( _str );
		}

		public byte[] readFile ( string _path_file ) {

			byte[] _b_array = null;

			// FileShare.ReadWrite lets other handles keep the file open for reading and writing
			// while it is read.
			FileStream fs  = new FileStream( _path_file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

			if ( null != fs) {
				
				Debug.Log("read file:" + _path_file + "sucess");

				// Seeking to the end yields the file length, which sizes the buffer, and the
				// position returns to the start before reading.
				long fsLength = fs.Seek( 0, SeekOrigin.End );

				fs.Seek(0, SeekOrigin.Begin );

				_b_array = new byte[fsLength]; //实例化数组

				fs.Read( _b_array , 0 , _b_array.Length );	

			}else{

				Debug.Log("read io " + _path_file + " error!!!");
			}
			

			fs.Close();
			fs = null;
			
			return _b_array;
		}
		
		public TextAsset createWithTextAsset ( string _path_file ) {

			TextAsset _Textasset = (TextAsset)Resources.Load(_path_file);


			return _Textasset;
		}


		public static FileUtil getInstance()
		{
			if (gSharedFileUtil == null) {
				
				gSharedFileUtil = new FileUtil ();
				
				if( null != gSharedFileUtil )
				{
					return gSharedFileUtil;
				}else{
					Debug.LogError(" FileUtil:: getInstance error !!!");
					return null;
				}
			}
			
			return gSharedFileUtil;
		}
		public static void PurgeFileUtil()
		{
			if (gSharedFileUtil != null) {
				gSharedFileUtil = null;

			
			}
		}
	}

}
