/// <summary>
/// Moves a status code and one embedded Email record, followed by an optional byte trailer, to and
/// from the message stream.
/// </summary>
public class GC_EmailInfoPush_Msg {
	public int feedback ;
	public Email emailInfo = new Email();
	public short optionalSize ;
	public byte[] optionalData ;

	public GC_EmailInfoPush_Msg() {
	}

	public void Read( MsgReader reader ) {
		feedback = reader.readInt();
		// Reads into the instance created when the field is set up. Write also needs emailInfo to
		// be non-null.
		emailInfo.Read( reader );
		optionalSize = reader.readShort();
		if( optionalSize > 0 ) {
			optionalData = reader.readBytes( optionalSize );
		}
	}

	public void Write( MsgWriter writer ) {
		writer.writeInt( feedback );
		emailInfo.Write( writer );
		if( optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize ) {
			writer.writeShort( 0 );
		} else {
  			writer.writeShort( optionalSize );
    		writer.writeBytes( optionalData );
		}
	}
}
