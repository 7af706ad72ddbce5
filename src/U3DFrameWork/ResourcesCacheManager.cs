using System;
using System.Collections.Generic;
using UnityEngine;

using U3DFrameWork;

namespace U3DFrameWork
{
	/// 
	/// 
	/// by default :  during FrameWork run   we always keep  the resources in loading cache and we need to clean all cache any time needed   
	/// 
	/// 
	public class ResourcesCacheManager
	{
		
		public ResourcesCacheManager()
		{
		}
		
		/// <summary>
		/// Finalizer runs on the finalizer thread, where Unity object calls are not allowed, so it
		/// only drops references; PurgeResourcesCacheManager clears the shared cache.
		/// </summary>
		~ResourcesCacheManager()
		{
			m_dic_gameobjects = null;
		}
		
		
		private void clear ()
		{
			m_headpath	= null;


			ClearAllGameOjbectDicCache();
			ClearAllTextureDicCache();
			ClearAllAudioDicCache();
			ClearAllFilesDicCache();
			ClearAllAudioDicCache();
			ClearAllTextAssetDicCache();


			m_dic_gameobjects	= null;
			m_dic_textures		= null;
			m_dic_audios		= null;
			m_dic_binary		= null;
			m_dic_datas 		= null;

		}

		
		private static ResourcesCacheManager		gSharedResouceCacheManager	= null;
		/// <summary>
		/// One static lock guards every instance's dictionaries.
		/// </summary>
		private static object						m_lock						= new object();
		private string								m_headpath					= null;

		//not  include game resource  
		private  Dictionary<string , GameObject>	m_dic_gameobjects		= new Dictionary<string, GameObject>();

		//	include  sprite texture 
		private  Dictionary<string , Texture>		m_dic_textures			= new Dictionary<string,Texture>( );   

		private  Dictionary<string , AudioClip>		m_dic_audios			= new Dictionary<string, AudioClip>();

		//	include .   binary , mesh , etc..
		private  Dictionary<string ,byte[]>			m_dic_binary			= new Dictionary<string, byte[]> ();

		//	include  textassets 
		private  Dictionary<string , TextAsset>		m_dic_datas				= new Dictionary<string, TextAsset>();

		
		
		
		public void setHeadPath( string _headpath )
		{
			m_headpath	=	_headpath;	
		}
		
		
		// create an instance of a cached GameObject
		public GameObject CreateWithGameObject( string path , string _obj_name)	
		{
			
			// The cached prefab is never handed out; each call returns a fresh Instantiate copy.
			lock ( m_lock ) {  
				
				if ( _obj_name == null ){ return null ; }
				
				//get  resources in dics
				GameObject go_from_resourcses = LoadOjbectWithCache( path , _obj_name); 
				
				if( go_from_resourcses == null )
				{
					throw new UnityException ( "load resource is error  for name is "  + _obj_name);
				}
				
				return   UnityEngine.Object.Instantiate(go_from_resourcses) as GameObject;
			}

		}
		

		/// <summary>
		/// Loads the resources is U3D Object Cache .with out &copy;
		/// </summary>
		/// <returns>The resources.</returns>
		/// <param name="_obj_name">_obj_name is U3d Object.</param>
		public GameObject LoadOjbectWithCache( string path , string _obj_name)
		{
			lock ( m_lock ) {  
				
				if ( _obj_name == null ){ return null ; }
				
				GameObject go_from_cache = null;
				
				// A failed Resources.Load is cached too, as null, so later calls for the same name
				// return null without retrying until the entry is removed.
				if ( !m_dic_gameobjects.ContainsKey( _obj_name))
				{
					
					go_from_cache = (GameObject)Resources.Load( path + _obj_name);
					m_dic_gameobjects.Add ( _obj_name , go_from_cache );
				}else{
					go_from_cache	=	m_dic_gameobjects[_obj_name];
				}
				
				return go_from_cache;
			}
		}
		/// <summary>
		/// Removes the resources with cache.  remove by   the  name ...
		/// </summary>
		/// <param name="_key">_key.</param>
		public void RemoveGameObjectWithCache( string _key)
		{
			lock ( m_lock ) {  
				if( m_dic_gameobjects == null)
				{
					return ;
				}
				if( m_dic_gameobjects.ContainsKey( _key ) ) 
				{
					GameObject _go 	=	m_dic_gameobjects[ _key];
					// Destroying an asset loaded through Resources may be refused by Unity;
					// removal from the dictionary happens either way.
					UnityEngine.Object.Destroy ( _go );
					_go = null;
					
					m_dic_gameobjects.Remove ( _key );
				}
			}
		}
		
		/// <summary>
		/// Cleans the cache. AND Set null .
		/// </summary>
		public void ClearAllGameOjbectDicCache()
		{
			lock ( m_lock ) {  
				
				if( m_dic_gameobjects == null)
				{
					return ;
				}
				
				// Destroys every cached value before clearing; any copies already instantiated are
				// not touched.
				foreach (KeyValuePair<string,GameObject> kvp in m_dic_gameobjects)
				{
					GameObject _go 	=	kvp.Value;
					UnityEngine.Object.Destroy ( _go );
					_go = null;
				}
				
				
				m_dic_gameobjects.Clear();
				
				// UnloadUnusedAssets runs asynchronously and frees only assets nothing else still
				// references.
				Resources.UnloadUnusedAssets();
			}
		}



		//end  of  createWith GameObject
		
//		----------------------------------------------------------------------------
		
		/// <summary>
		/// Loads the resources is from Texture Cache .with out &copy;
		/// </summary>
		/// <returns>The resources.</returns>
		/// <param name="_texture_name">_texture_name is texture.</param>
		public Texture LoadTextureWithCache( string path , string _texture_name)
		{
			lock ( m_lock ) {  
				
				if ( _texture_name == null ){ return null ; }
				
				Texture texture_from_cache = null;
				
				// As with game objects, a missing texture is cached as null under its name.
				if ( !m_dic_textures.ContainsKey( _texture_name))
				{
					
					texture_from_cache = (Texture)Resources.Load(path + _texture_name  );
					m_dic_textures.Add ( _texture_name , texture_from_cache );
				}else{
					texture_from_cache	=	m_dic_textures[_texture_name];
				}
				
				return texture_from_cache;
				
			}
		}
		/// <summary>
		/// Removes the resources with cache.  remove texture by the name 
		/// </summary>
		/// <param name="_key">_key.</param>
		public void RemoveTextureWithCache( string _key)
		{
			lock ( m_lock ) {  
				if( m_dic_textures == null)
				{
					return ;
				}
				if( m_dic_textures.ContainsKey( _key ) ) 
				{
					Texture _texture 	=	m_dic_textures[ _key];
					
					UnityEngine.Object.Destroy ( _texture );
					
					_texture = null;
					
					
					m_dic_textures.Remove ( _key );
				}
			}
		}
		
		
		/// <summary>
		/// Cleans the texture cache. AND Set null .
		/// </summary>
		public void ClearAllTextureDicCache()
		{
			lock ( m_lock ) {  
				if( m_dic_textures == null)
				{
					return ;
				}
				
				foreach (KeyValuePair<string,Texture> kvp in m_dic_textures)
				{
					Texture _t 	=	kvp.Value;
					
					UnityEngine.Object.Destroy ( _t );
					
					_t = null;
				}
				
				
				m_dic_textures.Clear();
				
				Resources.UnloadUnusedAssets();
			}
		}
		
		
		
		/// <summary>
		/// Loads the audio is U3D Audio Cache .with out &copy;
		/// </summary>
		/// <returns>The resources.</returns>
		/// <param name="_audio_name">_audio_name is U3d Audio.</param>
		public AudioClip LoadAudioWithCache( string path , string _audio_name)
		{
			lock ( m_lock ) {
				
				if ( _audio_name == null ){ return null ; }
				
				AudioClip audio_from_cache = null;
				
				if ( !m_dic_audios.ContainsKey( _audio_name))
				{
					
					audio_from_cache = (AudioClip)Resources.Load( path + _audio_name);
					m_dic_audios.Add ( _audio_name , audio_from_cache );
				}else{
					audio_from_cache	=	m_dic_audios[_audio_name];
				}
				
				return audio_from_cache;
			}
		}
		/// <summary>
		/// Removes the resources with cache.  remove by   the  name ...
		/// </summary>
		/// <param name="_key">_key.</param>
		public void RemoveAudioWithCache( string _key)
		{
			lock ( m_lock ) {  
				if( m_dic_audios == null)
				{
					return ;
				}
				if( m_dic_audios.ContainsKey( _key ) ) 
				{
					AudioClip _a 	  =	m_dic_audios[ _key];
					UnityEngine.Object.Destroy ( _a );
					_a = null;
					
					m_dic_audios.Remove ( _key );
				}
			}
		}
		
		/// <summary>
		/// Cleans the cache. AND Set null .
		/// </summary>
		public void ClearAllAudioDicCache()
		{
			lock ( m_lock ) {  
				if( m_dic_audios == null)
				{
					return ;
				}
				
				foreach (KeyValuePair<string,AudioClip> kvp in m_dic_audios)
				{
					AudioClip _a 	=	kvp.Value;
					UnityEngine.Object.Destroy ( _a );
					_a = null;
				}
				
				
				m_dic_audios.Clear();
				
				Resources.UnloadUnusedAssets();
			}
		}


		//------------------------------------------------------------------
		
		/// <summary>
		/// Loads the files is U3D Files Cache .with out &copy;
		/// </summary>
		/// <returns>The resources.</returns>
		/// <param name="_file_name">_file_name is U3d files.</param>
		public byte[] LoadFilesWithCache( string path , string _file_name)
		{
			lock ( m_lock ) {
				
				if ( _file_name == null ){ return null ; }
				
				byte[] files_from_cache = null;
				
				if ( !m_dic_binary.ContainsKey( _file_name))
				{  
					
					// FileStream is given path plus name directly, so this must be a real
					// file-system path, not a Resources path.
					files_from_cache = FileUtil.getInstance().readFile(  path + _file_name );

					// A null read is not cached, so the next call retries the disk.
					if( files_from_cache == null)  {
						return null;
					}
					
					m_dic_binary.Add ( _file_name , files_from_cache );
					
					
					
				}else{
					files_from_cache	=	m_dic_binary[_file_name];
				}
				
				return files_from_cache;
			}
		}
		/// <summary>
		/// Removes the resources with cache.  remove by   the  name ...
		/// </summary>
		/// <param name="_key">_key.</param>
		public void RemoveFilesWithCache( string _key)
		{
			lock ( m_lock ) {  
				if( m_dic_binary == null)
				{
					return ;
				}
				if( m_dic_binary.ContainsKey( _key ) ) 
				{
					// Setting the entry to null before Remove has no extra effect; Remove alone
					// drops the array.
					m_dic_binary[_key] = null;
					
					m_dic_binary.Remove ( _key );
				}
			}
		}
		
		/// <summary>
		/// Cleans the cache. AND Set null .
		/// </summary>
		public void ClearAllFilesDicCache()
		{
			lock ( m_lock ) {  
				
				if( m_dic_binary == null)
				{
					return ;
				}
				
				foreach (KeyValuePair<string, byte[]> kvp in m_dic_binary)
				{
					byte[] _f 	=	kvp.Value;
					
					_f = null;
				}
				
				
				m_dic_binary.Clear();
				
				Resources.UnloadUnusedAssets();

			}
		}


		
		//------------------------------------------------------------------
		
		/// <summary>
		/// Loads the files is U3D Data Cache .with out &copy;
		/// </summary>
		/// <returns>The resources.</returns>
		/// <param name="_file_name">_file_name is U3d files.</param>
		public TextAsset LoadDatasWithCache( string path , string _file_name)
		{
			lock ( m_lock ) {
				
				if ( _file_name == null ){ return null ; }
				
				TextAsset TextAsset_from_cache = null;
				
				if ( !m_dic_datas.ContainsKey( _file_name))
				{
					
					// Goes through Resources.Load, so the path has no extension and is relative to
					// a Resources folder.
					TextAsset_from_cache = FileUtil.getInstance().createWithTextAsset( path + _file_name );

					if( null == TextAsset_from_cache) {
						return null;
					}

					m_dic_datas.Add ( _file_name , TextAsset_from_cache );
				}else{
					TextAsset_from_cache	=	m_dic_datas[_file_name];
				}
				
				return TextAsset_from_cache;
			}
		}
		/// <summary>
		/// Removes the resources with cache.  remove by   the  name ...
		/// </summary>
		/// <param name="_key">_key.</param>
		public void RemoveDatasWithCache( string _key)
		{
			lock ( m_lock ) {  
				if( m_dic_datas == null)
				{
					return ;
				}
				if( m_dic_datas.ContainsKey( _key ) ) 
				{
					TextAsset _f 	  =	m_dic_datas[ _key];
					UnityEngine.Object.Destroy ( _f );
					_f = null;
					
					m_dic_datas.Remove ( _key );
				}
			}
		}
		
		/// <summary>
		/// Cleans the cache. AND Set null .
		/// </summary>
		public void ClearAllTextAssetDicCache()
		{
			lock ( m_lock ) {  

				if( m_dic_datas == null)
				{
					return ;
				}
				
				foreach (KeyValuePair<string, TextAsset> kvp in m_dic_datas)
				{
					TextAsset _f 	=	kvp.Value;
					
					UnityEngine.Object.Destroy ( _f );
					
					_f = null;
				}
				
				
				m_dic_datas.Clear();
				
				Resources.UnloadUnusedAssets();
				
			}
		}



		
		/// <summary>
		/// Lazy singleton without locking, unlike the per-call lock used by the load and remove
		/// methods.
		/// </summary>
		public static ResourcesCacheManager instance()       
		{
			if (gSharedResouceCacheManager == null) {     
				gSharedResouceCacheManager = new ResourcesCacheManager();
			}
			
			return gSharedResouceCacheManager;
		}
		public static void PurgeResourcesCacheManager()
		{
			if (gSharedResouceCacheManager != null) {    
				gSharedResouceCacheManager.clear();
				gSharedResouceCacheManager = null;
			}
		}
	}

}
