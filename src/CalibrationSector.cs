/*
 * Builds the fixed 1536-byte calibration image that Eol writes to the device, and packs dates into
 * one 32-bit field for it. GenerateCalSector lays the CalDTO fields out at fixed little-endian
 * offsets, then calls GenCheckSum over the buffer and stores the result in the last two bytes.
 * GenerateDateTime makes the value for date_yr_mon_day, and DecodeDateTime turns such a value back
 * into text.
 */
using System;

namespace norrora
{
  /// <summary>
  /// Field holder for GenerateCalSector. Most fields are written as 16 bits, so their upper bits
  /// are dropped; only the adcMamps adc/mAmps pairs and date_yr_mon_day keep all 32 bits.
  /// </summary>
  class CalDTO
  {
    public UInt32 instanceId;
    public UInt32 temp;
    public UInt32 openVbat;
    public UInt32 tareCurrAdc;
    public UInt32 adcMv_numEntries;
    public UInt32 adcMv_entry0_adc;
    public UInt32 adcMv_entry0_mV;
    public UInt32 adcMv_entry1_adc;
    public UInt32 adcMv_entry1_mV;
    public UInt32 adcMamps_numEntries;
    public UInt32 adcMamps_entry0_adc;
    public UInt32 adcMamps_entry0_mAmps;
    public UInt32 adcMamps_entry1_adc;
    public UInt32 adcMamps_entry1_mAmps;
    public UInt32 date_yr_mon_day;
  }

  class CalSect
  {
    /// <summary>
    /// Packs the local date as year in the top 16 bits, month in bits 8 to 15 and day in the low 8
    /// bits; month 12 and day 31 give 0x0C1F in the low 16 bits.
    /// </summary>
    public static UInt32 GenerateDateTime()
    {
      DateTime time = DateTime.Now;
      UInt32 day = (UInt32)time.Day;
      UInt32 mon = (UInt32)time.Month;
      UInt32 yr = (UInt32)time.Year;

      return (((yr >> 8) & 0xff) << 24) | ((yr & 0xff) << 16) | ((mon & 0xff) << 8) | (day & 0xff);
    }

    public static string DecodeDateTime(UInt32 date_yr_mon_day)
    {
      // Zero means no date, so a zero-filled sector or a CalDTO whose date was never assigned
      // decodes to this text.
      if (date_yr_mon_day == 0) {
        return "Date not set";
      }

      UInt32 yr = (date_yr_mon_day>>24) & 0xff;
      yr<<=8;
      yr |= (date_yr_mon_day >> 16) & (0xff);
      UInt32 mon = (date_yr_mon_day >> 8) & 0xff;
      UInt32 day = (date_yr_mon_day >> 0) & 0xff;
      // Numbers are not zero-padded, so month 3 prints as 3, not 03.
      return yr + "-" + mon + "-" + day;
    }

    public static byte[] GenerateCalSector(CalDTO dto)
    {
      byte[] sect = null;

      // The layout has room for two entries per table, so larger counts are cut to 2, and the cut
      // is written back into the caller's CalDTO.
      if(dto.adcMv_numEntries > 2) {
        dto.adcMv_numEntries = 2;
      }
      if (dto.adcMamps_numEntries > 2) {
        dto.adcMamps_numEntries = 2;
      }
      

      // Offsets: 0-3 fixed header, 4-21 nine 16-bit fields, 22-29 zero, 30-31 mAmps count, 32-47
      // two 32-bit adc/mAmps pairs, 48-63 zero, 64-67 date; the rest stays zero up to the checksum
      // at 1534-1535.
      sect = new byte[1536];
      for(int i=0; i < sect.Length; i++) {
        sect[i] = 0;
      }

      int address = 0;
      sect[address++] = 0xef;
      sect[address++] = 0xbe;
      sect[address++] = 0x01;
      sect[address++] = 0x00;
      sect[address++] = (byte)(dto.instanceId);
      sect[address++] = (byte)(dto.instanceId>>8);
      sect[address++] = (byte)(dto.temp);
      sect[address++] = (byte)(dto.temp >> 8);
      sect[address++] = (byte)(dto.openVbat);
      sect[address++] = (byte)(dto.openVbat >> 8);
      sect[address++] = (byte)(dto.tareCurrAdc);
      sect[address++] = (byte)(dto.tareCurrAdc >> 8);
      sect[address++] = (byte)(dto.adcMv_numEntries);
      sect[address++] = (byte)(dto.adcMv_numEntries >> 8);
      sect[address++] = (byte)(dto.adcMv_entry0_adc);
      sect[address++] = (byte)(dto.adcMv_entry0_adc >> 8);
      sect[address++] = (byte)(dto.adcMv_entry0_mV);
      sect[address++] = (byte)(dto.adcMv_entry0_mV >> 8);
      sect[address++] = (byte)(dto.adcMv_entry1_adc);
      sect[address++] = (byte)(dto.adcMv_entry1_adc >> 8);
      sect[address++] = (byte)(dto.adcMv_entry1_mV);
      sect[address++] = (byte)(dto.adcMv_entry1_mV >> 8);
      for (int i = 0; i < 2; i++) {
        sect[address++] = 0;
        sect[address++] = 0;
        sect[address++] = 0;
        sect[address++] = 0;
      }
      sect[address++] = (byte)(dto.adcMamps_numEntries);
      sect[address++] = (byte)(dto.adcMamps_numEntries >> 8);
      sect[address++] = (byte)(dto.adcMamps_entry0_adc);
      sect[address++] = (byte)(dto.adcMamps_entry0_adc >> 8);
      sect[address++] = (byte)(dto.adcMamps_entry0_adc >> 16);
      sect[address++] = (byte)(dto.adcMamps_entry0_adc >> 24);
      sect[address++] = (byte)(dto.adcMamps_entry0_mAmps);
      sect[address++] = (byte)(dto.adcMamps_entry0_mAmps >> 8);
      sect[address++] = (byte)(dto.adcMamps_entry0_mAmps >> 16);
      sect[address++] = (byte)(dto.adcMamps_entry0_mAmps >> 24);
      sect[address++] = (byte)(dto.adcMamps_entry1_adc);
      sect[address++] = (byte)(dto.adcMamps_entry1_adc >> 8);
      sect[address++] = (byte)(dto.adcMamps_entry1_adc >> 16);
      sect[address++] = (byte)(dto.adcMamps_entry1_adc >> 24);
      sect[address++] = (byte)(dto.adcMamps_entry1_mAmps);
      sect[address++] = (byte)(dto.adcMamps_entry1_mAmps >> 8);
      sect[address++] = (byte)(dto.adcMamps_entry1_mAmps >> 16);
      sect[address++] = (byte)(dto.adcMamps_entry1_mAmps >> 24);

      for (int i = 0; i < 2; i++) {
        sect[address++] = 0;
        sect[address++] = 0;
        sect[address++] = 0;
        sect[address++] = 0;
        sect[address++] = 0;
        sect[address++] = 0;
        sect[address++] = 0;
        sect[address++] = 0;
      }

      sect[address++] = (byte)(dto.date_yr_mon_day);
      sect[address++] = (byte)(dto.date_yr_mon_day>>8);
      sect[address++] = (byte)(dto.date_yr_mon_day>>16);
      sect[address++] = (byte)(dto.date_yr_mon_day>>24);

      // Bytes 1534 and 1535 are still zero here, so storing the checksum afterwards makes the
      // whole sector sum to zero.
      UInt16 checksum = GenCheckSum(sect);
      sect[1534] = (byte)checksum;
      sect[1535] = (byte)(checksum >> 8);

      return sect;
    }

    /// <summary>
    /// Adds the 768 little-endian 16-bit words of the first 1536 bytes, keeping the sum modulo
    /// 65536, then returns its two's-complement negation; sect must hold at least 1536 bytes. Words
    /// summing to 0x0005 give 0xFFFB, and 0x0005 + 0xFFFB wraps to 0, so running this on a finished
    /// sector returns 0.
    /// </summary>
    public static UInt16 GenCheckSum(byte[] sect)
    {
      UInt16 checksum = 0;
      for (int i = 0; i < 1536; i += 2) {
        UInt16 val = sect[i+1];
        val <<= 8;
        val |= sect[i];
        checksum += val;
      }
      
      checksum = (UInt16) (~checksum + 1);
      return checksum;
    }
  }
}
