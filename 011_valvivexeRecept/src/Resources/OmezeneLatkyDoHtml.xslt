<?xml version="1.0" encoding="utf-8"?>
<!-- Seznam omezených látek jako HTML; OmezitNaKod omezí výpis na položky s tímto kódem. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:param name="OmezitNaKod" select="''"/>
  <xsl:template match="/">
    <html><body>
      <h1>Omezené látky</h1>
      <table border="1">
        <xsl:for-each select="//*[*[local-name()='Kod']][$OmezitNaKod='' or *[local-name()='Kod']=$OmezitNaKod]">
          <tr><xsl:for-each select="*[not(*)]"><td><xsl:value-of select="."/></td></xsl:for-each></tr>
        </xsl:for-each>
      </table>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
